/*
 * Menu for choosing the tile colour in random mode. AtradinamMeniu and NejungiamMeniu show or hide
 * all five planet images and their paired objects together, and each Choose method writes the
 * choice into the shared DataCtrl data.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomModePlanetuMeniu : MonoBehaviour
{
    public Image planetaElektrine;
    public Image planetaMelyna;
    public Image planetaVioletine;
    public Image planetaZalia;
    public Image planetaRandom;


    public GameObject elektrineBlokas;
    public GameObject melynaBlokas;
    public GameObject violetineBlokas;
    public GameObject zaliaBlokas;
    public GameObject randomBlokas;

    /// <summary>
    /// Enables each image and activates each paired object; NejungiamMeniu undoes exactly the same
    /// set.
    /// </summary>
    public void AtradinamMeniu()
    {
        planetaElektrine.enabled = true;
        planetaMelyna.enabled = true;
        planetaVioletine.enabled = true;
        planetaZalia.enabled = true;
        planetaRandom.enabled = true;

        elektrineBlokas.SetActive(true);
        melynaBlokas.SetActive(true);
        violetineBlokas.SetActive(true);
        zaliaBlokas.SetActive(true);
        randomBlokas.SetActive(true);
    }

    public void NejungiamMeniu()
    {
        planetaElektrine.enabled = false;
        planetaMelyna.enabled = false;
        planetaVioletine.enabled = false;
        planetaZalia.enabled = false;
        planetaRandom.enabled = false;

        elektrineBlokas.SetActive(false);
        melynaBlokas.SetActive(false);
        violetineBlokas.SetActive(false);
        zaliaBlokas.SetActive(false);
        randomBlokas.SetActive(false);
    }

    /// <summary>
    /// A fixed colour stores its index, 1 to 4, and clears tileColorRandom.
    /// </summary>
    public void ChooseElektrine()
    {
        DataCtrl.instance.data.tileColor = 1;
        DataCtrl.instance.data.tileColorRandom = false;
    }

    public void ChooseMelyna()
    {
        DataCtrl.instance.data.tileColor = 2;
        DataCtrl.instance.data.tileColorRandom = false;
    }

    public void ChooseVioletine()
    {
        DataCtrl.instance.data.tileColor = 3;
        DataCtrl.instance.data.tileColorRandom = false;
    }

    public void ChooseZalia()
    {
        DataCtrl.instance.data.tileColor = 4;
        DataCtrl.instance.data.tileColorRandom = false;
    }

    /// <summary>
    /// Sets only the random flag; tileColor keeps its last value.
    /// </summary>
    public void ChooseRandom()
    {
        DataCtrl.instance.data.tileColorRandom = true;
    }
}
