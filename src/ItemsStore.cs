/*
 * Store actions that spend the catDollars kept in DataCtrl and save at once.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;

public class ItemsStore : MonoBehaviour
{
    private void Awake()
    {
    }


    //-------------------------------bags-------------------------
    public void Lives15()
    {
        // Below 3 the purchase does nothing; with 10 catDollars and bonus 0 it leaves 7 and bonus
        // 15, so the next run starts with 25 lives.
        if (DataCtrl.instance.data.catDollars >= 3)
        {
            DataCtrl.instance.data.startingLivesStoreBonus = DataCtrl.instance.data.startingLivesStoreBonus + 15;

            DataCtrl.instance.data.catDollars = DataCtrl.instance.data.catDollars - 3;
            DataCtrl.instance.SaveData();
        }
    }

    public void SkipScene()
    {
    }
    //-------------------------------bags END-------------------------
}
