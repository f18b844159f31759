/*
 * Asset type holding one description string and a list of strings.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "Dialogue_ISO", menuName = "Data / Dialogue_ISO")]
public class Dialogue_ISO : ScriptableObject
{
    public string description;
    public List<string> collections = new List<string>();
}
