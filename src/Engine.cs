using UnityEngine;

/// <summary>
/// Drives the train along its own forward through its Rigidbody while it is enabled, and stops at
/// a red signal's stop trigger until that signal turns green.
/// </summary>
public class Engine : MonoBehaviour
{
    public GameObject[] bogies;
    public Transform Anchor;
    public float speed = 5f;

    private bool stopped = false;
    private bool moving = false;

    void FixedUpdate()
    {
        if (stopped || Hud.IsPaused)
        {
            rigidbody.velocity = Vector3.zero;
        }
        else
        {
            if (!moving)
            {
                moving = true;
                SoundManager sound = FindObjectOfType<SoundManager>();
                sound.playTrainStartSound();
                sound.playTrainMoveSound();
            }
            rigidbody.velocity = transform.forward * speed;
        }
        Anchor.position = transform.position;
        Anchor.rotation = transform.rotation;
    }

    void OnTriggerEnter(Collider col)
    {
        foreach (Signal signal in FindObjectsOfType<Signal>())
        {
            if (signal.triggerToStop == col.gameObject && signal.lightRed.activeSelf)
            {
                stopped = true;
                moving = false;
                signal.RegisterEngine(this);
                FindObjectOfType<SoundManager>().playTrainStopSound();
            }
        }
    }

    public void startEngine()
    {
        stopped = false;
    }
}
