using UnityEngine;

/// <summary>
/// Plays the rose grow clip once at a random speed, marks it blossoming after a fraction of the
/// clip, and pins the colliders to the pistil bone.
/// </summary>
public class RoseAnimation : MonoBehaviour
{
    public AnimationClip grow;
    private Animation anim;
    public float animationSpeed;
    public float currentAnimationFrame;
    public float startAnimationFrame;
    public GameObject flower;

    public GameObject stem;
    public GameObject flowerCollider;
    public GameObject pistilBone;
    public GameObject stamenCollider;
    public Texture[] flowerTextures = new Texture[0];
    public Texture[] stemTextures = new Texture[0];
    public bool blossoming;

    private void Awake()
    {
        anim = GetComponent<Animation>();
        flower = transform.GetChild(1).gameObject; //flower (skinned mesh)
        stem = transform.GetChild(4).gameObject; //stem (skinned mesh)
        flowerCollider = transform.GetChild(2).gameObject; //flower collider (cylinder)
        // A deep fixed path into the rig; any hierarchy change breaks this lookup.
        pistilBone = transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).transform.GetChild(15).gameObject; //end of blendShape that is most like pistil
        stamenCollider = transform.GetChild(3).gameObject; //stamen (empty GameObject that will be used for collision flowey body with pistil)
    }

    private void Start()
    {
        // Speed is multiplied by 10 later, so the clip runs at 1 to 2 times normal.
        animationSpeed = Random.Range(0.1f, 0.2f); //chose randomly

        // Second material slot is the highlight; alpha 0 hides it.
        flower.GetComponent<SkinnedMeshRenderer>().materials[1].SetColor("_Color", new Color(1,1,1,0)); //highlight color - 0 transparency (normal state)
        stem.GetComponent<SkinnedMeshRenderer>().materials[1].SetColor("_Color", new Color(1,1,1,0));

        //playthrough rose clip to skip closed state because roses are in full flower state anyway...
        anim["Take 001"].time = startAnimationFrame;

        //set the material, so it will be full flower from start, not closed...
        for (int i = 0; i < flowerTextures.Length; i++)
        {
            // RoseNumber on child 2 is set by GrowRoseFromSeed after instantiation, so this Start
            // runs after that value is written.
            if (transform.GetChild(2).GetComponent<RoseNumber>().roseNumber == i) //get rose number from collider - number is 0-42
            {
                flower.GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", flowerTextures[i]);
                stem.GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", stemTextures[i]);
            }
        }
    }

    void Update()
    {
        //play the rose spawn clip - grow (but freeze on last frame, see below)...
        anim.Play();
        float clipTime = anim.clip.length; //clip length in seconds
        currentAnimationFrame = anim["Take 001"].time;

        //if rose animation started to blossom (not closed anymore)...
        if (anim["Take 001"].time > clipTime/12.6f)
        {
            blossoming = true;
        }

        // Truncated to whole seconds, so the freeze can happen slightly before the true end.
        int totalFrames = (int)anim.clip.length;
        //if the rose spawn clip already finished (is in last frame)...
        if (anim["Take 001"].time >= totalFrames)
        {
            //make it freeze...
            anim["Take 001"].speed = 0;
        }
        else
        {
            //if it's not finished, keep playing...
            anim["Take 001"].speed = animationSpeed * 10;
        }
        //flower collider needs to freeze in pistil's position always (to work at the right place)...
        flowerCollider.transform.position = pistilBone.transform.position;
        // Reapplied every frame after animation so the colliders track the moving bone.
        flowerCollider.transform.rotation = pistilBone.transform.rotation;
        //stamen position needs to be set too, it's also responsible for trigger checking game objects, just not collision...
        stamenCollider.transform.position = pistilBone.transform.position;
        stamenCollider.transform.rotation = pistilBone.transform.rotation;
    }
}
