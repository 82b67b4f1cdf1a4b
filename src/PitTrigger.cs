/*
 * Links two pits whose roses are both blossoming. While another Pit-tagged collider overlaps this
 * trigger, OnTriggerStay records it, spawns one connector prefab there and enables following.
 * While the mouse stays down after a click on this pit, Update eases the other pit toward this
 * one. OnTriggerExit destroys the connector and clears the flags so a link can form again.
 */
using UnityEngine;

public class PitTrigger : MonoBehaviour
{
    public bool triggeredPitWithRose;
    public GameObject otherPitWithRose;
    public bool followPitWithRose;
    private bool mouseDownOnPit;
    //dna
    public GameObject lineRendererPrefab; //dna connection prefab...
    private bool instantiateLineRenderer;
    public GameObject line;

    private void OnMouseDown()
    {
        mouseDownOnPit = true;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Pit")
        {
            //pit without rose...
            if (other.transform.childCount == 0 && transform.childCount == 0)
            {
            }
            //pit with rose...
            if (other.transform.childCount > 0 && transform.childCount > 0)
            {
                //other pit...
                GameObject otherPit = other.gameObject; //pit 1
                GameObject otherTapShape = otherPit.gameObject.transform.GetChild(0).gameObject; //pit 1 / tapShape
                GameObject otherRose = otherTapShape.gameObject.transform.GetChild(0).gameObject; //pit 1 / tapShape / rosePotShape
                //this pit...
                GameObject thisRose = transform.GetChild(0).transform.GetChild(0).transform.gameObject;
                //if both roses are blossoming...
                if (otherRose.GetComponent<RoseAnimation>().blossoming && thisRose.transform.GetComponent<RoseAnimation>().blossoming)
                {
                    //follow the other pit...
                    otherPitWithRose = other.gameObject;
                    triggeredPitWithRose = true;
                    //allow dna connection...
                    followPitWithRose = true;
                    //add 'dna'...
                    if (!instantiateLineRenderer)
                    {
                        // OnTriggerStay fires on every physics step, so the
                        // instantiateLineRenderer latch keeps this to one connector per contact.
                        line = Instantiate(lineRendererPrefab, otherPit.transform.position, Quaternion.identity);
                        // Handing over the other pit makes the connector follow that pit each
                        // frame instead of staying where it spawned.
                        line.transform.GetComponent<LineRenderer>().pitForRotateAround = otherPit.gameObject;
                        instantiateLineRenderer = true;
                    }
                }                
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Pit" || other.tag == "SeedPlaced")
        {
            //pit without rose...
            if (other.transform.childCount == 0 && transform.childCount == 0)
            {
            }
            //pit with rose...
            if (other.transform.childCount > 0 && transform.childCount > 0)
            {
                if (line != null)
                {
                    //remove 'dna'...
                    Destroy(line.gameObject);
                }
                // Clearing the latch lets a new connector spawn the next time two blossoming pits
                // overlap.
                instantiateLineRenderer = false;
                //no more dna connection...
                triggeredPitWithRose = false;
                followPitWithRose = false;
            }
        }
    }

    private void Update()
    {
        if (mouseDownOnPit && followPitWithRose)
        {
            //both pits follow each other's positions...
            otherPitWithRose.transform.position = Vector3.Lerp(otherPitWithRose.transform.position, transform.position, 2f * Time.deltaTime);
        }
        if (Input.GetMouseButtonUp(0))
        {
            //no more pit follow...
            followPitWithRose = false;
            // Any left-button release ends the drag, even away from this pit. OnTriggerStay may
            // re-arm following while the pits still overlap, but movement waits for a new click on
            // this pit.
            mouseDownOnPit = false;
        }
    }
}
