/*
 * Keeps a single menu manager alive across scene loads; it pairs each collection grid cell with a
 * collection entry by index. When EventHandler reports a found collection, it turns that cell from
 * black to white.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class EscUIManager : MonoBehaviour
{
    public Transform gridsHolder;
    public List<Grid> grids = new List<Grid>();
    public Text description;
    public Collection_ISO iso;
    public static EscUIManager Instance { get; private set; }
    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        // Cell i is the Grid on the first child of holder child i and receives iso.collections[i],
        // so grids must start empty and collections needs at least childCount entries.
        for(int i = 0; i < gridsHolder.childCount; i++)
        {
            grids.Add(gridsHolder.GetChild(i).GetChild(0).GetComponent<Grid>());
            grids[i].info = iso.collections[i];
        }
    }
    private void Start()
    {

    }
    private void Update()
    {

    }
    public void FindCollection(CollectionInfo info, int id)
    {
        // White cancels the black tint Grid.Start gives unfound entries; id is the cell index and
        // info is not read.
        grids[id].img.color = Color.white;
    }
    private void OnEnable()
    {
        EventHandler.OnFindCollection += FindCollection;
    }
    private void OnDisable()
    {
        EventHandler.OnFindCollection -= FindCollection;
    }
}
