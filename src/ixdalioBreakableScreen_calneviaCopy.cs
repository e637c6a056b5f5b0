/*
 * Breaks a screen on impact. Start records the pose and original material, then schedules
 * FlickerUpdate every 0.1 s and, when offsetAnimSpeed is positive, OffsetUpdate. A collision whose
 * relative speed beats durability sets broken, swaps to brokenScreen, sends the PlayMaker FSM its
 * audio event, and optionally stops the offset animation and mirrors the texture. A mouse click
 * calls resetScreen, which undoes all of this.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ixdalioBreakableScreen_calneviaCopy : MonoBehaviour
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
    /// broken blocks further collisions and enables the colour flicker. Only resetScreen clears it.
    /// </summary>
    public bool broken;
    private PlayMakerFSM audioFSM;
    public ixdalioBreakableScreen_calneviaCopy()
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
        // The offset timer runs only for a positive interval, and that interval is offsetAnimSpeed
        // in seconds.
        if (this.offsetAnimSpeed > 0) InvokeRepeating("OffsetUpdate", 0, this.offsetAnimSpeed);
        // The FSM is looked up once here. OnCollisionEnter then sends it the playAudio event on
        // every break.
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
        // Cancelling first prevents a second OffsetUpdate schedule from stacking when the crash
        // did not stop the first.
        CancelInvoke("OffsetUpdate");
        if (this.offsetAnimSpeed > 0) InvokeRepeating("OffsetUpdate", 0, this.offsetAnimSpeed);
        // The constructor sets stopSoundOnCrash to true, so the audio stopped on a break restarts
        // on reset.
        if (this.stopSoundOnCrash) transform.audio.Play();
        this.broken = false;
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (this.broken == false)
        {
            // Above durability the screen breaks. Between 0.5 and durability it only plays
            // impactSound, scaled by 0.3 per unit of speed: speed 3 plays at 0.9.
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
        // Each sign becomes -1 with probability one half. The main texture and the bump map get
        // the same flips so they stay aligned.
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
        // Steps across an eight-column row, each cell 0.125 wide. When offX passes 7 it returns to
        // 0 and offY moves down a row, for example (7,0) becomes (0,1).
        this.offX++;
        if (this.offX > 7)
        {
            this.offX = 0;
            this.offY++;
        }
        transform.FindChild("screen").renderer.material.SetTextureOffset("_MainTex", new Vector2(this.offX * 0.125f, this.offY * 0.125f));
    }
}
