/*
 * Floating text that pops out of its spawn point. Start launches the rigidbody with a random
 * impulse and scales the text up over half a second. SetText colours the label, sets its text and
 * schedules DestroyThis after the given number of seconds. DestroyThis shrinks the text over 0.2
 * seconds and destroys the object when the shrink finishes.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;
using UnityEngine.UI;

public class UIWorldSpaceIndicator : MonoBehaviour
{
    public float forceMax;
    public float forceMin;
    public float yRandomMin;
    public float yRandomMax;
    public float randomRange;
    public float lifeTime;

    public Text textIndicator;

    private Rigidbody m_RigidBody;
    private void Awake()
    {
        m_RigidBody = GetComponent<Rigidbody>();
    }

    // Start is called before the first frame update
    void Start()
    {
        float rX = Random.Range(-randomRange, randomRange);
        float rZ = Random.Range(-randomRange, randomRange);
        float rY = Random.Range(yRandomMin, yRandomMax);
        // Subtracting the position cancels it out, so the direction is just (rX, rY, rZ). For
        // example, randomRange 1 with y from 2 to 3 gives a mostly upward push.
        Vector3 addedForce = new Vector3(transform.position.x + rX, transform.position.y+ rY, transform.position.z + rZ) - transform.position;
        m_RigidBody.AddForce(addedForce * Random.Range(forceMin, forceMax), ForceMode.Impulse);
        Singleton<UIAnimationHelper>.Instance.AnimateUIElementScale(textIndicator.rectTransform, Vector2.zero, Vector2.one, 0.5f);
    }

    /// <summary>
    /// Sets the text of the breaking indicator and the life time in seconds before destroy
    /// </summary>
    public void SetText(string text, Color color, float lifeTime)
    {
        textIndicator.color = color;
        textIndicator.text = text;
        // Invoke finds the method by its string name, so renaming DestroyThis silently stops the
        // destruction.
        Invoke("DestroyThis", lifeTime);
    }
    private void DestroyThis()
    {
        Singleton<UIAnimationHelper>.Instance.AnimateUIElementScale(textIndicator.rectTransform, Vector2.one,Vector2.zero, 0.2f,()=> {
            // Destroying in the completion callback lets the shrink animation finish before the
            // object disappears.
            Destroy(gameObject);
        });
    }
}
