using UnityEngine;

/// <summary>
/// Spawns explosionEffect once, delay seconds after this object starts.
/// </summary>
public class explosion : MonoBehaviour
{
    public float delay = 2f;
    float countDown;
    bool hasExploded = false;
    public GameObject explosionEffect;

    // Start is called before the first frame update
    void Start()
    {
        countDown = delay;
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down in frame time from delay. At the default of 2 it fires about 2 s after
        // Start.
        countDown -= Time.deltaTime;
        if(countDown <= 0f && !hasExploded)
        {
            Explode();
            // Keeps the effect from spawning again on later frames.
            hasExploded = true;
        }
        
    }

    void Explode()
    {
        // Play Particle effects.

        Instantiate(explosionEffect, transform.position, transform.rotation);
        Debug.Log("Oh NOO !!");
    }
}
