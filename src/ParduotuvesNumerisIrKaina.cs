/*
 * Shop button that forwards purchases to the ShopHandler on pirkimoVadovas. The Inspector sets one
 * item code and a price, kaina. Start shows that price in kainosText when a text is assigned. Each
 * public method sends its code field and kaina to the matching ShopHandler method.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ParduotuvesNumerisIrKaina : MonoBehaviour
{

    public GameObject pirkimoVadovas;
    private ShopHandler shopHandleris;

    public int spalvosKodas;
    public int pridoKodas;
    public int aprangosKodas;

    public int kaina;

    public Text kainosText;


    // Use this for initialization
    void Start()
    {
        shopHandleris = pirkimoVadovas.GetComponent<ShopHandler>();
        

        if (kainosText != null)
        {
            kainosText.text = kaina.ToString();
        }

        
    }

    public void Pirkimas()
    {
        shopHandleris.SpalvosKeitimas(spalvosKodas, kaina);
    }

    public void PirkimasPriedas()
    {
        shopHandleris.PriedoKeitimas(pridoKodas, kaina);
    }

    public void PirkimasKostiumas()
    {
        shopHandleris.KostiumoKeitimas(aprangosKodas, kaina);
    }

    /// <summary>
    /// This one is the only method that sends no price.
    /// </summary>
    public void PerkamGyvybes()
    {
        shopHandleris.PurchaseLives();
    }

    public void PerkamSkipScene()
    {
        shopHandleris.PurchaseSkipScene(kaina);
    }

    public void PerkamResetScene()
    {
        shopHandleris.PurchaseResetScene(kaina);
    }
}
