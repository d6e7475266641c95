/*
 * One translation row holding the same text in each supported language.
 */
using System;
using UnityEngine;

[Serializable]
public class LanguageEntity 
{
    public string English;
    public string Germany;
    public string Vietnamese;
}
