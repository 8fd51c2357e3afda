/*
 * Each Attack plays the particles and moves the object along moveVector, five times per second.
 * After delay seconds, Reset stops both and returns the object to its Awake position.
 */
using UnityEngine;

public class GrassAttack : MonoBehaviour
{
    Vector3 originalPosition;
    public ParticleSystem particles;
    public bool doAttack;
    public float delay = 4;
    public Vector3 moveVector = Vector3.zero;

    void Awake()
    {
        particles = GetComponent<ParticleSystem>();
        originalPosition = transform.position;
    }

    void Start()
    {
        particles.Stop();
    }

    void Update()
    {
        if (doAttack)
        {
            transform.Translate(moveVector * 5 * Time.deltaTime);
        }
    }

    public void Attack()
    {
        particles.Play();
        doAttack = true;
        // Cancelling first means a repeated Attack pushes Reset back instead of queuing two.
        CancelInvoke("Reset");
        Invoke("Reset", delay);
    }

    public void Reset()
    {
        doAttack = false;
        particles.Stop();
        transform.position = originalPosition;
    }
}
