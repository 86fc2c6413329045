/*
 * Plays a collision sound at most once per contact burst. A new sound needs either a different
 * rigidbody or the 0.75 seconds of quiet that Update uses to clear both the body and the stored
 * source.
 */
using UnityEngine;

public class SoundCollider : MonoBehaviour
{

    AudioSource collideAudioSource;
    public AudioClipData collideAudioData;

    Rigidbody2D collidingBody;
    float collideSustain = 0.0f;

    void OnCollisionEnter2D(Collision2D coll)
    {

        // Stamped before the allow check, so even ignored repeat hits extend the quiet period.
        collideSustain = Time.realtimeSinceStartup;
        bool soundCollideAllowed = (coll.rigidbody != collidingBody);
        soundCollideAllowed = soundCollideAllowed || (collidingBody == null);
        if (!soundCollideAllowed)
            return;

        // While a source from this burst is stored, no second sound starts, even for a different
        // body.
        if(collideAudioSource == null)
            collideAudioSource = AudioManager.instance.PlayOneShot(gameObject, collideAudioData);
        collidingBody = coll.rigidbody;
    }

    void Update()
    {
        if(Time.realtimeSinceStartup - collideSustain > 0.75f)
        {
            collidingBody = null;
            collideAudioSource = null;
        }
    }
}
