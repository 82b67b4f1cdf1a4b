/*
 * Shrinks an object over 0.25 seconds once shrink is set, shaped by animationCurveCenter. After
 * that, Pit, Seed and SeedPlaced objects are destroyed. Grass, buttercup and wheat instead switch
 * to replace: they jump to a random spot inside the FlowerBed disc at ground height and grow back
 * to the scale they had at Start. Both phases share the journey timer, which is reset as each one
 * ends.
 */
using UnityEngine;

public class ReplaceOrDestroy : MonoBehaviour
{
    public bool shrink;
    public bool replace;
    private float journey;
    public AnimationCurve animationCurveCenter;
    private float duration = 0.25f;
    private GameObject flowerbed;
    private float radius;
    private Vector3 scale;
    private bool calculateNewPos;

    private void Start()
    {
        // A GameObject named FlowerBed must exist when Start runs, because its scale is read two
        // lines below.
        flowerbed = GameObject.Find("FlowerBed");
        scale = transform.localScale;
        radius = flowerbed.transform.localScale.x / 2;
    }

    void Update()
    {
        if (shrink) //shrink objects before destroy...
        {
            journey = journey + Time.deltaTime;
            // Progress runs from 0 to 1; at journey 0.1 s it is 0.4, and the curve reshapes that
            // before the scale is lerped.
            var percent = Mathf.Clamp01(journey / duration);
            var curvePercent = animationCurveCenter.Evaluate(percent);
            transform.localScale = Vector3.Lerp(scale, Vector3.zero, curvePercent);

            if (journey >= duration)
            {
                shrink = false;

                if (this.tag == "Buttercup" || this.tag == "Grass" || this.tag == "Wheat") //if plant, instead of destroy, replace...
                {
                    // The replace phase begins within this same Update call, because its block
                    // follows this one.
                    replace = true;
                }
                //if seed on tap, pit or sitting in flower pit, destroy...
                if (this.tag == "Pit" || this.tag == "Seed" || this.tag == "SeedPlaced")
                {
                    Destroy(transform.gameObject);
                }
                journey = 0;
            }
        }
        if (replace) //if plant, instead of destroy, replace...
        {
            journey = journey + Time.deltaTime;
            var percent = Mathf.Clamp01(journey / duration);
            var curvePercent = animationCurveCenter.Evaluate(percent);
            
            if (!calculateNewPos)
            {
                //calculate new position afetr shrink...
                calculateNewPos = true;
                Vector3 spawnPos = flowerbed.transform.position + Random.insideUnitSphere * radius;
                Quaternion spawnRot = Quaternion.Euler(0, Random.Range(0, 360), 0);
                transform.position = new Vector3(spawnPos.x, 0, spawnPos.z);
                transform.rotation = spawnRot;
            }
            transform.localScale = Vector3.Lerp(Vector3.zero, scale, curvePercent);

            if (journey >= duration)
            {
                journey = 0;
                replace = false;
                calculateNewPos = false;
            }
        }
    }
}
