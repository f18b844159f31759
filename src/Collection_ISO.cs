/*
 * Asset type holding a list of collectibles; each entry has a found flag, a sprite, a name and a
 * description.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "Collection_ISO", menuName = "Data / Collection_ISO")]
public class Collection_ISO : ScriptableObject
{
    public List<CollectionInfo> collections = new List<CollectionInfo>();
}

[System.Serializable]
public class CollectionInfo
{
    public bool isFound;
    public Sprite foundSprite;
    public string itemName;
    public string description;
}
