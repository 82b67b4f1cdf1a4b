/*
 * Makes a freshly spawned seed hop. Start sets a target 2 to 4 units along the seed's local x at
 * height 3 and plays the spawn sound. Update raises the target at 10.5 units per second up to 5,
 * then lowers it, easing the seed toward it. The hop runs only while jump is set and
 * GrowRoseFromSeed has not begun growing.
 */
using UnityEngine;

public class SeedJump : MonoBehaviour
{
    public AnimationCurve seedJump;
    private Vector3 newPos;
    public bool jump = true;
    private bool jumpUp = true;
    private float moveSpeed = 5f;
    private float jumpSpeed = 10.5f;
    private float jumpHeight = 5f;
    private float randomXPos;
    private GameObject audioScriptsObject;

    private void Awake()
    {
        audioScriptsObject = GameObject.Find("AudioScripts");
    }

    void Start()
    {
        if (jump)
        {
            randomXPos = Random.Range(2f, 4f);
            newPos = transform.TransformPoint(randomXPos, 0.1f, 0f);
            newPos.y = 3;
        }
        
        audioScriptsObject.GetComponent<FabricCommunicatorAudio>().PlayAudioSpawnSeedFromGround();
    }

    void Update()
    {
        if (jump && !GetComponent<GrowRoseFromSeed>().growRose)
        {
            if (jumpUp)
            {
                newPos.y += jumpSpeed * Time.deltaTime;
                if (newPos.y >= jumpHeight)
                {
                    jumpUp = false;
                }
            }
            else
            {

                if (newPos.y >= 0.1f)
                {
                    newPos.y -= jumpSpeed * Time.deltaTime;
                }
                if (newPos.y <= 0.1f)
                {
                    // At or below 0.1, the target becomes the seed's own position, so the pull
                    // stops.
                    newPos = transform.position;
                }
            }
            transform.position = Vector3.Lerp(transform.position, newPos, moveSpeed * Time.deltaTime);
        }
    }
}
