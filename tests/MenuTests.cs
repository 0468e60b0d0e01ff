using System.Linq;
using tag.product_name;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void SoundAndMusicSwitchAndPanelsClose()
        {
            Launch();
            SoundManager.Instance.OnSound(true);
            SoundManager.Instance.OnMusic(true);
            Assert.Equal(0f, SoundManager.Instance.audioSource.volume);
            Assert.Equal(0f, SoundManager.Instance.audioSource2.volume);
            SoundManager.Instance.OnSound(false);
            SoundManager.Instance.OnMusic(false);
            Assert.Equal(1f, SoundManager.Instance.audioSource.volume);
            Assert.Equal(0.5f, SoundManager.Instance.audioSource2.volume);

            UIManager.Instance.settingPanel.ShowView();
            UIManager.Instance.settingPanel.GetComponent<PanelClose>().OnClose();
            Assert.False(UIManager.Instance.settingPanel.gameObject.activeSelf);
        }

        [Fact]
        public void TheOtherCarouselsSwipeAndWrap()
        {
            Launch();
            BaseView[] views = { UIManager.Instance.droneView, UIManager.Instance.packView, UIManager.Instance.powerUpView, UIManager.Instance.storeView };
            foreach (BaseView view in views) view.ShowView();
            Host.Run(0.1f);
            Swipe(300f, 800f);
            Assert.Equal(SceneBuilderCounts.Drones - 1, ScrollScriptDroneView.currentRoomCounter);
            Assert.Equal(2, ScrollScriptPack.currentRoomCounter);
            Assert.Equal(3, ScrollScriptPowerUp.currentRoomCounter);
            Assert.Equal(2, BaseScrollView.currentRoomCounter);
            Assert.Equal(1f, UIManager.Instance.storeView.GetComponentInChildren<BaseScrollView>().panels[2].transform.localScale.x, 2);
            Swipe(800f, 300f);
            Swipe(800f, 300f);
            Assert.Equal(1, ScrollScriptDroneView.currentRoomCounter);
            Assert.Equal(1, ScrollScriptPack.currentRoomCounter);
            Assert.Equal(1, ScrollScriptPowerUp.currentRoomCounter);
            Assert.Equal(1, BaseScrollView.currentRoomCounter);
        }
    }

    static class SceneBuilderCounts
    {
        public const int Drones = Example.SceneBuilder.DroneCount;
    }
}
