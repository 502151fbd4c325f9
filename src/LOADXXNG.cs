/*
 * Nudges this object right on about one physics step in four, chosen at random, and reloads the
 * current scene once its local x reaches -0.875.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOADXXNG : MonoBehaviour
{
    public float moveSpeed = 0.02f;

    void FixedUpdate()
    {
        int rand = Random.Range(0, 4);
        if (transform.localPosition.x <= -0.875 && rand == 1)
        {
            transform.Translate(Vector3.right * moveSpeed);
        }
        else if (transform.localPosition.x >= -0.875)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
