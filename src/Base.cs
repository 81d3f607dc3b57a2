/*
 * Judges the player's presses against a queue of notes that have entered this object's trigger,
 * and keeps the shared clock mTime that Spammer reads to spawn notes. Notes join the queue on
 * trigger entry and are flagged unplayable on exit. Each frame, a fresh Fire1 or Fire2 press
 * consumes the front note. It scores only if the note is still inside, mTime is within its window
 * and the button matches its lane. Anything else darkens the panel. A hit cycles the background,
 * sets both animators' layer weight, plays the note's clip and shows a TimeGoodPulse message.
 * Start expects TimeGoodPulse, AudioSource and Rigidbody2D on the same GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Base : MonoBehaviour
{
    public Animator noirAnimator;
    public Animator solAnimator;
    private int currentBackground;
    public SpriteRenderer backGroundRender;
    public Sprite[] spriteBackgroundArray;
    public float stepColor;
    public float maxStep;
    public Image panel;
    public Text puntosTexto;
    public int puntos;
    public int id;
    public static Base INSTANCE;
    public bool buttonUp;
    public bool buttonDown;
    public float mTime;
    AudioSource audioSource;
    TimeGoodPulse pulseMessage;
    private void Awake()
    {
        // The first Base to wake becomes INSTANCE and starts the clock at zero; any later one
        // removes only this component, leaving its GameObject in place.
        if (INSTANCE == null)
        {
            INSTANCE = this;
            mTime = 0;
        }
        else
        {
            Destroy(this);
        }
    }
    void Start()
    {
        pulseMessage = GetComponent<TimeGoodPulse>();
        audioSource = GetComponent<AudioSource>();
        // Turning off gravity keeps the body holding the trigger from falling, so notes keep
        // meeting it at the same place.
        GetComponent<Rigidbody2D>().gravityScale = 0;
    }

    /// <summary>
    /// Notes are held in trigger-entry order, and only the front one is ever judged.
    /// </summary>
    List<Nota> notasEnCola = new List<Nota>();
    // Update is called once per frame
    void Update()
    {

        mTime += Time.deltaTime;
        // GetButtonDown reports only a fresh press, so a button held over several frames judges
        // one note, or darkens the panel once if the queue is empty.
        buttonUp = Input.GetButtonDown("Fire1");
        buttonDown = Input.GetButtonDown("Fire2");

        if(buttonUp || buttonDown)
        {
            if(notasEnCola.Count == 0)
            {
                BadAwserColor();
            }
            else
            {
                // The note leaves the queue before it is judged, so each press uses up exactly one
                // note, whether it scores or not.
                Nota nota = notasEnCola[0];
                notasEnCola.RemoveAt(0);
                nota.proccessTime = mTime;
                if(nota.sePuedeProcesar)
                {
                    // The window is inclusive: with minValue 2.0 and maxValue 2.5, a press at
                    // mTime 2.5 still counts.
                    if(between(nota.minValue, nota.proccessTime, nota.maxValue))
                    {
                        // Lane 0 needs Fire1 and lane 1 needs Fire2; if both are pressed in the
                        // same frame, either lane matches.
                        if((nota.keyNote == 0 && buttonUp) || (nota.keyNote == 1 && buttonDown))
                        {
                            puntos++;
                            puntosTexto.text = puntos.ToString();
                            currentBackground++;
                            // The index wraps to zero after the last sprite, so with three sprites
                            // successive hits show 1, 2, 0, 1.
                            currentBackground = currentBackground >= spriteBackgroundArray.Length ? 0 : currentBackground;
                            backGroundRender.sprite = spriteBackgroundArray[currentBackground];
                            // The background index is passed straight in as the layer weight, so
                            // the weight drops to 0 each time the cycle wraps.
                            noirAnimator.SetLayerWeight(1, currentBackground);
                            solAnimator.SetLayerWeight(1, currentBackground);
                            audioSource.PlayOneShot(nota.audioClip);
                            GoodAwserColor();
                            pulseMessage.GoodMessage(currentBackground != 0);
                        }
                        else
                        {
                            BadAwserColor();
                        }
                        
                    }
                    else
                    {
                        BadAwserColor();
                    }
                    
                }
                else
                {
                    BadAwserColor();
                }

                // The note object is removed after its clip length plus 0.1 s, on both a hit and a
                // miss.
                Destroy(nota.gameObject, nota.audioClip.length + 0.1f);

            }
        }
        else
        {
            // With no fresh press, the front note counts as a miss once it has left the trigger or
            // mTime is outside its window.
            if(notasEnCola.Count > 0)
            {
                Nota nota = notasEnCola[0];
                if(nota.sePuedeProcesar == false || between(nota.minValue, mTime, nota.maxValue) == false)
                {
                    notasEnCola.RemoveAt(0);
                    Destroy(nota.gameObject, nota.audioClip.length + 0.1f);
                    BadAwserColor();
                    Destroy(nota.gameObject, nota.audioClip.length + 0.1f);
                }
            }
        }
    }

    /// <summary>
    /// Each call raises the panel alpha once by stepColor times this frame's deltaTime, capped at
    /// maxStep; with stepColor 5 and deltaTime 0.02 that adds 0.1.
    /// </summary>
    void BadAwserColor()
    {
        Color color = panel.color;
        float step = color.a + stepColor* Time.deltaTime;
        color.a = step > maxStep ? maxStep : step;
        panel.color = color;
    }
    /// <summary>
    /// The mirror of BadAwserColor lowers alpha by the same frame-scaled step and stops at 0.
    /// </summary>
    void GoodAwserColor()
    {
        Color color = panel.color;
        float step = color.a - stepColor * Time.deltaTime;
        color.a = step < 0 ? 0 : step;
        panel.color = color;
    }
    /// <summary>
    /// Ids count up from 1 in entry order, and a note becomes playable as soon as it is queued.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        Nota nota = collision.GetComponent<Nota>();
        id++;
        nota.id = id;
        nota.sePuedeProcesar = true; 
        notasEnCola.Add(nota);
    }

    /// <summary>
    /// Exit only clears the flag; the note stays queued until a press consumes it as a miss or the
    /// next press-free frame drops it.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        Nota nota = collision.GetComponent<Nota>();
        nota.sePuedeProcesar = false;
    }

    bool between(float min, float value, float max)
    {
        return value >= min && value <= max;
    }
}
