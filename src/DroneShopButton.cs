/*
 * Shows one drone's shop entry and handles buying and equipping it, reading and writing the record
 * at index currentRankOfDrone in DroneDataManager.Instance.droneData. SetItem picks one of three
 * displays from that record's status: the price button, the equip button or the equipped marker. A
 * purchase changes the status, shows a popup, refreshes the header and saves. An equip changes the
 * status, saves and raises onEquipDrone, which every enabled button answers by calling SetItem
 * again, so the other entries redraw from the changed statuses.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class DroneShopButton : MonoBehaviour
    {
        /// <summary>
        /// Index into droneData, set for each button; an index outside that list's range throws on
        /// the first lookup.
        /// </summary>
        public int currentRankOfDrone;
        public Text price;
        public Text description;

        public GameObject priceButton;
        public GameObject equipButton;

        public GameObject coin;
        public GameObject cash;
        public GameObject equiped;

        void OnEnable()
        {
            // The display is refreshed before subscribing, so an enabled button shows current data
            // even if no equip event ever comes.
            SetItem();
            EventManager.onEquipDrone += EventManager_onEquipDrone;
        }

        void EventManager_onEquipDrone()
        {
            SetItem();
        }

        void OnDisable()
        {
            SetItem();
            EventManager.onEquipDrone -= EventManager_onEquipDrone;
        }

        public void SetItem()
        {
            description.text = DroneDataManager.Instance.droneData[currentRankOfDrone].description;
            // Checked in order Locked, then UnLocked; any other status value is shown as equipped.
            if (DroneDataManager.Instance.droneData[currentRankOfDrone].itemStatus == ItemStatus.Locked)
                LockedItemShow();
            else if (DroneDataManager.Instance.droneData[currentRankOfDrone].itemStatus == ItemStatus.UnLocked)
                UnlockedItemShow();
            else
                EquipedItemShow();
        }

        public void LockedItemShow()
        {
            priceButton.SetActive(true);
            equipButton.SetActive(false);
            equiped.SetActive(false);

            price.text = DroneDataManager.Instance.droneData[currentRankOfDrone].price.ToString();
            // The coin icon shows only for Gold prices; for a purchase type that is neither Cash
            // nor Gold, it keeps its last state.
            if (DroneDataManager.Instance.droneData[currentRankOfDrone].purchaseType == PurchaseType.Cash)
            {
                coin.SetActive(false);
            }
            else if (DroneDataManager.Instance.droneData[currentRankOfDrone].purchaseType == PurchaseType.Gold)
            {
                coin.SetActive(true);
            }
        }

        public void UnlockedItemShow()
        {
            priceButton.SetActive(false);
            equipButton.SetActive(true);
            equiped.SetActive(false);

            coin.SetActive(false);
        }

        public void EquipedItemShow()
        {
            priceButton.SetActive(false);
            equipButton.SetActive(false);
            equiped.SetActive(true);

            coin.SetActive(false);
        }

        public void ClickOnPurchase()
        {
            SoundManager.Instance.PlayButton();
            string description = string.Empty;
            // A Cash item is marked UnLocked at once; this branch neither reads nor changes any
            // balance.
            if (DroneDataManager.Instance.droneData[currentRankOfDrone].purchaseType == PurchaseType.Cash)
            {
                DroneDataManager.Instance.droneData[currentRankOfDrone].itemStatus = ItemStatus.UnLocked;
                UnlockedItemShow();
                description = "You successfully purchased " + DroneDataManager.Instance.droneData[currentRankOfDrone].name + " Drone in " + DroneDataManager.Instance.droneData[currentRankOfDrone].price + " Cash";
            }
            else if (DroneDataManager.Instance.droneData[currentRankOfDrone].purchaseType == PurchaseType.Gold)
            {
                int price = DroneDataManager.Instance.droneData[currentRankOfDrone].price;
                // Example: a price of 500 with 600 coins leaves 100 coins and unlocks the drone;
                // with 320 coins nothing changes and the message asks for 180 more.
                if (DataManager.Instance.Coin >= price)
                {
                    DataManager.Instance.Coin -= price;
                    DroneDataManager.Instance.droneData[currentRankOfDrone].itemStatus = ItemStatus.UnLocked;
                    UnlockedItemShow();
                    description = "You successfully purchased " + DroneDataManager.Instance.droneData[currentRankOfDrone].name + " Drone in " + DroneDataManager.Instance.droneData[currentRankOfDrone].price + " Gold Coins";
                }
                else
                {
                    description = "Sorry You need more " + (DroneDataManager.Instance.droneData[currentRankOfDrone].price - DataManager.Instance.Coin) + " Gold Coins to purchase " + DroneDataManager.Instance.droneData[currentRankOfDrone].name;
                }
            }
            // The popup, header refresh and save run on every path, including a refused Gold
            // purchase, whose unchanged data is saved as well.
            UIManager.Instance.popupPanel.GetPopUp(string.Empty, description, false);
            UIManager.Instance.popupPanel.ShowView();
            UIManager.Instance.headerView.DisplayNecessary();
            DroneDataManager.Instance.SaveData();
        }

        public void ClickOnEquip()
        {
            SoundManager.Instance.PlayButton();
            // The status is set after UnEquipeAll, so whatever that call changes, this drone ends
            // as Equiped and becomes the current drone object.
            DroneDataManager.Instance.UnEquipeAll();
            DroneDataManager.Instance.droneData[currentRankOfDrone].itemStatus = ItemStatus.Equiped;
            DroneDataManager.Instance.currentDroneObject = DroneDataManager.Instance.droneData[currentRankOfDrone].drone; ;
            EquipedItemShow();
            DroneDataManager.Instance.SaveData();
            // Raised last, after saving, so buttons redrawing on this event read the already
            // updated statuses.
            EventManager.RaiseOnEquipDrone();
        }
    }
}
