using UnityEngine;

/// <summary>
/// The store's purchase manager. Every store button (ParduotuvesNumerisIrKaina) forwards its item
/// code and price here; purchases are paid in CatDollars and saved at once.
/// </summary>
public class ShopHandler : MonoBehaviour
{
    private menu meniu;

    void Start()
    {
        meniu = FindObjectOfType(typeof(menu)) as menu;
    }

    /// <summary>
    /// An owned colour is put on for free. Otherwise it is bought, if there are enough CatDollars.
    /// </summary>
    public void SpalvosKeitimas(int kodas, int kaina)
    {
        if (DataCtrl.instance.data.arNupirktaSpalva[kodas])
        {
            DataCtrl.instance.data.zaidejoSpalva = kodas;
        }
        else if (Sumoketi(kaina))
        {
            DataCtrl.instance.data.arNupirktaSpalva[kodas] = true;
            DataCtrl.instance.data.zaidejoSpalva = kodas;
            DataCtrl.instance.data.howManyColorsBought++;
            UIScript.Instance.UnlockColorAchievements();
            UIScript.Instance.UnlockTotalBoughtAchievements();
        }
        Issaugoti();
    }

    public void PriedoKeitimas(int kodas, int kaina)
    {
        if (DataCtrl.instance.data.arNupirktasPriedas[kodas])
        {
            DataCtrl.instance.data.zaidejoPriedas = kodas;
        }
        else if (Sumoketi(kaina))
        {
            DataCtrl.instance.data.arNupirktasPriedas[kodas] = true;
            DataCtrl.instance.data.zaidejoPriedas = kodas;
            DataCtrl.instance.data.howManyAccessoriesBought++;
            UIScript.Instance.UnlockAccessoriesAchievements();
            UIScript.Instance.UnlockTotalBoughtAchievements();
        }
        Issaugoti();
    }

    public void KostiumoKeitimas(int kodas, int kaina)
    {
        if (DataCtrl.instance.data.arNupirktasKostiumas[kodas])
        {
            DataCtrl.instance.data.zaidejoApranga = kodas;
        }
        else if (Sumoketi(kaina))
        {
            DataCtrl.instance.data.arNupirktasKostiumas[kodas] = true;
            DataCtrl.instance.data.zaidejoApranga = kodas;
            DataCtrl.instance.data.howManyCostumesBought++;
            UIScript.Instance.UnlockCostumesAchievements();
            UIScript.Instance.UnlockTotalBoughtAchievements();
        }
        Issaugoti();
    }

    /// <summary>
    /// 15 more starting lives, as ItemsStore.Lives15, at the price gyvybiuKaina.
    /// </summary>
    public void PurchaseLives()
    {
        if (Sumoketi(DataCtrl.instance.data.gyvybiuKaina))
        {
            DataCtrl.instance.data.startingLivesStoreBonus += 15;
            DataCtrl.instance.data.kiekLivesBonusuPirkta++;
            UIScript.Instance.UnlockBoughtLivesAchievement();
        }
        Issaugoti();
    }

    public void PurchaseSkipScene(int kaina)
    {
        if (Sumoketi(kaina))
        {
            DataCtrl.instance.data.skipScenePowerUpsAmount++;
        }
        Issaugoti();
    }

    public void PurchaseResetScene(int kaina)
    {
        if (Sumoketi(kaina))
        {
            DataCtrl.instance.data.resetScenePowerUpsAmount++;
        }
        Issaugoti();
    }

    /// <summary>
    /// Pays the price and counts the purchase; without enough CatDollars nothing changes.
    /// </summary>
    bool Sumoketi(int kaina)
    {
        if (DataCtrl.instance.data.catDollars < kaina)
        {
            return false;
        }
        DataCtrl.instance.data.catDollars -= kaina;
        DataCtrl.instance.data.totalThingsBought++;
        return true;
    }

    void Issaugoti()
    {
        DataCtrl.instance.SaveData();
        meniu.catDollarzAmountUpdater();
    }
}
