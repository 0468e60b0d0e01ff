/*
 * Keeps each drone's item status in PlayerPrefs under "DroneData" plus the array index, and tracks
 * which drone is equipped. On the first run Start writes the inspector statuses and sets a flag
 * key; on later runs it overwrites them from storage. It then takes the sprite and object of the
 * first equipped entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class DroneDataManager : MonoBehaviour
    {
        public static DroneDataManager Instance;



        public DroneData[] droneData;
        public GameObject equiped;
        DroneData currentDroneData;

        int currentIndex;

        Sprite currentDrone;

        private WaitForSeconds waitForSecond;
        public GameObject currentDroneObject;
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {

            // Keys use the array position, so reordering droneData in the inspector attaches saved
            // statuses to different drones.
            if (PlayerPrefs.GetInt("isLoadedDroneData", 0) == 1)
            {

                LoadData();
            }
            else
            {
                SaveData();
                PlayerPrefs.SetInt("isLoadedDroneData", 1);
            }
            waitForSecond = new WaitForSeconds(0.15f);
            // If no entry is equipped, currentDrone and currentDroneObject keep their prior
            // values.
            for (int i = 0; i < droneData.Length; i++)
            {
                if (droneData[i].itemStatus == ItemStatus.Equiped)
                {
                    currentDrone = droneData[i].droneSprite;
                    currentDroneObject = droneData[i].drone;
                    break;
                }
            }
        }


        public Sprite GetCurrentDroneSprite()
        {
            return currentDrone;
        }

        /// <summary>
        /// Shows or hides the object Start picked, or the one set in the inspector if no entry was
        /// equipped.
        /// </summary>
        public void SetOrGetCurrentDrone(bool val)
        {
            currentDroneObject.SetActive(val);
        }
     
        public void InitializeFirst()
        {
        }

       


        //Save And Load Drone Data
        public void SaveData()
        {
            for (int i = 0; i < droneData.Length; i++)
            {
                PlayerPrefs.SetInt("DroneData" + i, (int)droneData[i].itemStatus);
            }
        }
        /// <summary>
        /// Changes statuses in memory only; they persist once SaveData runs.
        /// </summary>
        public void UnEquipeAll()
        {
            for (int i = 0; i < droneData.Length; i++)
            {
                if (droneData[i].itemStatus == ItemStatus.Equiped)
                {
                    droneData[i].itemStatus = ItemStatus.UnLocked;
                }
            }


        }
        void LoadData()
        {

            for (int i = 0; i < droneData.Length; i++)
            {
                droneData[i].itemStatus = (ItemStatus)PlayerPrefs.GetInt("DroneData" + i, 0);
            }
        }
    }
}
