/*
 * Replaces the sibling Image's sprite on Awake with the m_sprites entry at the current language's
 * index in the language list. A missing Image, an unknown language, a short array or an empty slot
 * leaves the sprite unchanged.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class LocalizeImage : MonoBehaviour
{
    public Sprite[] m_sprites;

    private void Awake()
    {
        int curLang = LocalizationManager.GetAllLanguages(true).IndexOf(LocalizationManager.CurrentLanguage);
        Image image = this.GetComponent<Image>();

        if(image && curLang >= 0 && curLang < m_sprites.Length && m_sprites[curLang])
            image.sprite = m_sprites[curLang];
    }
}
