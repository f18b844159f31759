using UnityEngine;

public class Bullet : MonoBehaviour
{
    public int id;

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Any collision destroys the bullet, whatever it hits.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        print("撞到了");
        Destroy(gameObject);
    }
}
