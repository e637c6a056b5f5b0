/*
 * Simulates a screen that breaks on a hard hit. Start saves the pose and original material and
 * starts two repeating timers: one recolours the broken screen every 0.1 s, and one steps the
 * texture offset through an eight-per-row sheet. A collision faster than durability swaps in the
 * broken material and sends the PlayMaker FSM its audio event. It can also stop the offset
 * animation and mirror the texture. Clicking the object restores the pose, material, animation and
 * sound.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ixdalioBreakableScreen : MonoBehaviour
{
    public Material brokenScreen;
    public float durability;
    public Color[] colorChoices;
    public float offsetAnimSpeed;
    public bool stopOnCrash;
    public bool randomFlipTexture;
    public AudioClip crashSound;
    public AudioClip impactSound;
    private bool stopSoundOnCrash;
    private int offX;
    private int offY;
    private Material originalScreen;
    private Vector3 sPos;
    private Quaternion sRot;
    /// <summary>
    /// Set by a hard hit and cleared only by resetScreen. While it is true, further collisions are
    /// ignored and the flicker runs.
    /// </summary>
    public bool broken;
    private PlayMakerFSM audioFSM;
    public ixdalioBreakableScreen()
    {
        this.durability = 1;
        this.offsetAnimSpeed = 0.05f;
        this.stopSoundOnCrash = true;
    }

    public void Start()
    {
        this.sRot = transform.rotation;
        this.sPos = transform.position;
        InvokeRepeating("FlickerUpdate", 0, 0.1f);
        this.originalScreen = transform.FindChild("screen").renderer.material;
        // offsetAnimSpeed is the repeat interval in seconds. Zero or less disables the offset
        // animation.
        if (this.offsetAnimSpeed > 0) InvokeRepeating("OffsetUpdate", 0, this.offsetAnimSpeed);
        this.audioFSM = (PlayMakerFSM)GetComponent(typeof(PlayMakerFSM));
    }

    public void OnMouseDown()
    {
        resetScreen();
    }

    public void resetScreen()
    {
        transform.rotation = this.sRot;
        transform.position = this.sPos;
        transform.FindChild("screen").renderer.material = this.originalScreen;
        // Cancelling before restarting leaves exactly one OffsetUpdate schedule, whether or not
        // the crash had stopped it.
        CancelInvoke("OffsetUpdate");
        if (this.offsetAnimSpeed > 0) InvokeRepeating("OffsetUpdate", 0, this.offsetAnimSpeed);
        // stopSoundOnCrash is set true in the constructor, so the looping audio that stops on a
        // crash resumes here.
        if (this.stopSoundOnCrash) transform.audio.Play();
        this.broken = false;
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (this.broken == false)
        {
            // A hit faster than durability breaks the screen. A slower one above 0.5 only plays
            // impactSound at 0.3 times the speed, so speed 2 gives volume 0.6.
            if (collision.relativeVelocity.magnitude > this.durability)
            {
                if (this.stopSoundOnCrash) transform.audio.Stop();
                this.audioFSM.Fsm.Event("playAudio");
                if (this.stopOnCrash) CancelInvoke("OffsetUpdate");
                transform.FindChild("screen").renderer.material = this.brokenScreen;
                this.broken = true;
                if (this.randomFlipTexture) flipRandom();
            }
            else if (collision.relativeVelocity.magnitude > 0.5f && transform.audio.enabled) audio.PlayOneShot(this.impactSound, collision.relativeVelocity.magnitude * 0.3f);
        }
    }

    public void flipRandom()
    {
        // Each axis flips independently with probability one half. The bump map is mirrored the
        // same way so its lighting stays aligned with the main texture.
        var xF = 1;
        var yF = 1;
        if (Random.value > 0.5f) yF = -1;
        if (Random.value > 0.5f) xF = -1;
        transform.FindChild("screen").renderer.material.mainTextureScale = new Vector2(transform.FindChild("screen").renderer.material.mainTextureScale.x * xF, transform.FindChild("screen").renderer.material.mainTextureScale.y * yF);
        transform.FindChild("screen").renderer.material.SetTextureScale("_BumpMap", new Vector2(transform.FindChild("screen").renderer.material.GetTextureScale("_BumpMap").x * xF, transform.FindChild("screen").renderer.material.GetTextureScale("_BumpMap").y * yF));
    }

    public void FlickerUpdate()
    {
        // Integer Random.Range excludes its max, so any of the colours can be picked.
        if (this.broken) transform.FindChild("screen").renderer.material.color = this.colorChoices[Random.Range(0, this.colorChoices.Length)];
    }

    public void OffsetUpdate()
    {
        // Moves one cell per call, each 0.125 of the texture. After column 7, offX wraps to 0 and
        // offY advances, so the next offset is (0, 0.125) times the new row.
        this.offX++;
        if (this.offX > 7)
        {
            this.offX = 0;
            this.offY++;
        }
        transform.FindChild("screen").renderer.material.SetTextureOffset("_MainTex", new Vector2(this.offX * 0.125f, this.offY * 0.125f));
    }
}
