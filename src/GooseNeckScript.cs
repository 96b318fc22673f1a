using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Raises the head with egg temperature and adds or removes neck sprites so the neck reaches the
/// head.
/// </summary>
public class GooseNeckScript : MonoBehaviour
{
    GooseScript gooseScript;
    public GameObject gooseHead;
    public GameObject neckParent;

    public List<GameObject> gooseNecks;

    private float idealTemp;
    private float gooseTemp;
    private float normalizedTemp;
    private float neckHeight;
    private Vector3 startingPosHead;
    private float heightOfPrevNeck;
    private float baseOfPrevNeck;
    private float bottomOfHeadPos;
    private float headHeight;

    private bool recentlySpawnedNeck;
    /// <summary>
    /// Starting true blocks any removal until the head has first dropped below the top neck's base.
    /// </summary>
    private bool recentlyDespawnedNeck=true;

    // Start is called before the first frame update
    void Start()
    {
        gooseScript = GetComponent<GooseScript>();
        gooseHead = GameObject.Find("Goosehead");
        idealTemp = gooseScript.idealTemp;
        startingPosHead = gooseHead.transform.position;

        neckParent = GameObject.Find("NeckParent");
        //get first gooseNeck from parent children
        gooseNecks.Add(neckParent.transform.GetChild(0).gameObject);
        neckHeight = gooseNecks[0].GetComponent<SpriteRenderer>().bounds.size.y;

        heightOfPrevNeck = gooseNecks[0].transform.position.y + (neckHeight / 2);
        baseOfPrevNeck = gooseNecks[0].transform.position.y - (neckHeight / 2);

        headHeight = gooseHead.GetComponent<SpriteRenderer>().bounds.size.y;
    }

    // Update is called once per frame
    void Update()
    {
        gooseTemp = gooseScript.eggTemp;
        normalizedTemp = gooseTemp - idealTemp;

        // One world unit of height per degree off idealTemp.
        gooseHead.transform.position = new Vector3(startingPosHead.x, startingPosHead.y + normalizedTemp, startingPosHead.z);

        //bottomofhead
        bottomOfHeadPos = gooseHead.transform.position.y - (headHeight / 2);

        //if statement, if head bottom > neck top posY, add new neck at top of neck
        Debug.Log(baseOfPrevNeck);
        // The recently-spawned flag keeps a neck from spawning every frame while the head stays
        // above the new top.
        if (bottomOfHeadPos> heightOfPrevNeck && recentlySpawnedNeck == false)
        {
            Debug.Log("New Neck");
            // Clones the top neck and places it one neckHeight higher, so necks stack without
            // gaps.
            GameObject newGooseNeck = Instantiate(gooseNecks[gooseNecks.Count-1], neckParent.transform);
            newGooseNeck.transform.position = new Vector3(newGooseNeck.transform.position.x, newGooseNeck.transform.position.y+neckHeight, newGooseNeck.transform.position.z);

            heightOfPrevNeck = newGooseNeck.transform.position.y + (neckHeight / 2);
            baseOfPrevNeck = newGooseNeck.transform.position.y - (neckHeight / 2);

            gooseNecks.Add(newGooseNeck);
            newGooseNeck.name = "MoNeck";
            recentlySpawnedNeck = true;

        }

        // Cleared once the head is above the new top neck's base, wherever the neck sits in the
        // world.
        if (bottomOfHeadPos > baseOfPrevNeck && recentlySpawnedNeck == true)
        {
            recentlySpawnedNeck = false;
        }
        //Depending om goose temperture, spawn more necks

        //if statement, if head bottom is below baseOfPrevNeck, delete last neck in list
        if (baseOfPrevNeck > bottomOfHeadPos && recentlyDespawnedNeck == false && recentlySpawnedNeck == false && normalizedTemp>0.5)
        {

            Debug.Log("Despawning neck");
            GameObject obsoleteNeck = gooseNecks[gooseNecks.Count-1].gameObject;
            gooseNecks.Remove(obsoleteNeck);
            Destroy(obsoleteNeck);

            // Needs at least one neck left in the list, else this index is out of range.
            baseOfPrevNeck = gooseNecks[gooseNecks.Count - 1].transform.position.y - (neckHeight / 2);
            heightOfPrevNeck = gooseNecks[gooseNecks.Count - 1].transform.position.y + (neckHeight / 2);

            recentlyDespawnedNeck = true;

        }

        if (baseOfPrevNeck > bottomOfHeadPos && recentlyDespawnedNeck == true)
        {
            recentlyDespawnedNeck = false;
        }

    }


}
