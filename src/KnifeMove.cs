/*
 * Spins a thrown knife. When destroy is set, a collision kills an Enemy or Warrior, plays a hit
 * sound and adds score. The knife then removes itself unless it touched a Player or another knife.
 */
using UnityEngine;

public class KnifeMove : MonoBehaviour
{
    public float speed = 5f;
    public float rotateSpeed = 360f;
    public bool destroy = true;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // rotateSpeed is in degrees per second, so 360 gives one full spin each second.
        transform.Rotate(new Vector3(rotateSpeed,0, 0) * Time.deltaTime);
    }

    private void OnCollisionEnter(Collision other)
    {
        if (destroy == false)
        {
            return;
        }
        if (other.gameObject.tag == "knife")
        {
            return;
        }
        if (other.gameObject.tag == "Warrior" || other.gameObject.tag == "Enemy")
        {
            Destroy(other.gameObject);
            SoundManager.S.SoundKnifeHit();
            // Destroy is deferred to the end of the frame, so the tag can still be read here:
            // Enemy scores 100 and Warrior scores 200.
            GameManager.S.UpdateScore(other.gameObject.tag == "Enemy" ? 100 : 200);
        }
        if (other.gameObject.tag != "Player")
        {
            Destroy(this.gameObject);
        }
    }
}
