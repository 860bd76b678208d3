/*
 * Swaps which damage model is shown on the chosen player bus and on this object's root hierarchy
 * as the bus leaves trigger zones tagged for front, back or side impacts. Start picks the bus from
 * playerBuses using the saved "BusNo" preference and resets the hit count. OnTriggerExit counts
 * each tagged exit and activates one matching child in each hierarchy while turning its siblings
 * off. Once three hits are counted, the next exit of any kind shows the final state, and the
 * tagged branches stop responding.
 */
using UnityEngine;

public class CollisionEffects : MonoBehaviour {

    /// <summary>
    /// Candidate bus objects, indexed by the saved "BusNo" value; the array must hold an entry at
    /// that index or Start throws.
    /// </summary>
    public GameObject[] playerBuses;
    /// <summary>
    /// Bus chosen in Start; every bus state change below toggles children of its first child's
    /// first child.
    /// </summary>
    GameObject player;
    /// <summary>
    /// Tagged trigger exits counted so far; it stops at 3 because each tagged branch requires hits
    /// != 3.
    /// </summary>
    int hits;

	// Use this for initialization
	void Start () {

        // PlayerPrefs.GetInt returns 0 when the key is absent, so the first bus is used until a
        // value has been saved.
        player = playerBuses[PlayerPrefs.GetInt("BusNo")];
        hits = 0;
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Runs on every trigger exit. Each branch toggles children 0-4 under the bus path and children
    /// 0, 3, 6, 7 and 8 under the root path, leaving exactly one of each set active.
    /// </summary>
    public void OnTriggerExit(Collider col)
    {
        // Checked before the tag tests, so the third tagged exit only raises hits to 3, and this
        // final state appears on the following exit whatever its tag. Example: PFCol, PBCol and
        // PSCol exits set hits to 1, 2 and 3; a fourth exit then activates bus child 3 and root
        // child 8.
        if (hits == 3)
        {
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(false);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(true);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(4).gameObject.SetActive(false);

            // This second set of toggles acts on the topmost parent of this object rather than on
            // the bus.
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(6).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(7).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(8).gameObject.SetActive(true);
        }
        // Front-tagged exit shows bus child 1 and root child 0; exits with any other tag leave
        // hits unchanged.
        if (col.gameObject.tag == "PFCol" && hits!=3)
        {
            Debug.Log("in PFCol");
            hits++;
            Debug.Log(col.transform.name);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(false);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(4).gameObject.SetActive(false);

            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(6).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(7).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(8).gameObject.SetActive(false);
        }
        // Back-tagged exit shows bus child 0 and root child 3.
        if (col.gameObject.tag == "PBCol" && hits!=3)
        {
            Debug.Log("in PbackCol");
            hits++;
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(false);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(4).gameObject.SetActive(false);

            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(true);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(6).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(7).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(8).gameObject.SetActive(false);
        }
        // Side-tagged exit shows bus child 2 and root child 7; repeating a tag that was already
        // hit still counts as a new hit.
        if (col.gameObject.tag == "PSCol" && hits!=3)
        {
            Debug.Log("in PsideCol");
            hits++;
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(true);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
            player.transform.GetChild(0).transform.GetChild(0).transform.GetChild(4).gameObject.SetActive(false);

            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(6).gameObject.SetActive(false);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(7).gameObject.SetActive(true);
            gameObject.transform.root.transform.GetChild(0).transform.GetChild(0).transform.GetChild(8).gameObject.SetActive(false);
        }
    }
}
