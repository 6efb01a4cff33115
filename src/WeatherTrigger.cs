/*
 * When a Player-tagged circle collider enters, starts or stops weatherToTrigger's particle system
 * according to active, then destroys this trigger object.
 */
using UnityEngine;

public class WeatherTrigger : MonoBehaviour
{

    public bool active;
    public GameObject weatherToTrigger;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Player" && other.GetType() == typeof(CircleCollider2D))
        {
            if (active)
            {
                weatherToTrigger.GetComponent<ParticleSystem>().Play();
            }
            else
            {
                weatherToTrigger.GetComponent<ParticleSystem>().Stop();
            }
            // Destroying the object means each trigger fires at most once.
            Destroy(gameObject.transform.gameObject);
        }
    }
}
