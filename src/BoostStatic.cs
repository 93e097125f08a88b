/*
 * Boost data holders. Each one registers itself on Awake in a shared dictionary keyed by its game
 * object name, but only once StartFlag.isStart is set. When names repeat, the first registered
 * object is kept. OnEnable deactivates the object right away, so it serves only as data. MakeList
 * builds the key-sorted list from whatever has registered so far.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BoostStatic : MonoBehaviour {

    public static Dictionary<string, BoostStatic> dict;
    public static List<BoostStatic> list;

    [System.NonSerialized]
    public string itemId;

    public bool isPercentage;

    public int[] boostValue;

    public DCCost[] boostCost;

    public void Awake()
    {

        if (!StartFlag.isStart)
            return;


        
        // itemId mirrors the game object name, which is also the dictionary key.
        itemId = gameObject.name;

        if (dict == null)
        {
            dict = new Dictionary<string, BoostStatic>();
        }

        if (!dict.ContainsKey(this.gameObject.name)) 
        {
            dict.Add(this.gameObject.name, this);
        }


    }

    void OnEnable()
    {
        gameObject.SetActive(false);
    }

    

    public static void MakeList()
    {
        if (dict != null)
        {
            // Ordering by key gives a stable name order. If MakeList runs before any boost awakes,
            // list is left unchanged.
            list = dict.OrderBy(kp => kp.Key).Select(kp => kp.Value).ToList();
        }
    }
}
