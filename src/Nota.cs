using UnityEngine;

public class Nota : MonoBehaviour {

    public int id;
    public int keyNote;
    public float spamTime;  // Tiempo en el que toca esa nota.
    public float proccessTime;
    public float timeMoment = 6.13f;
    public float offsetMomentTime = 0.5f;
    public float velocity = 1.5f;
    public bool sePuedeProcesar;
    public bool procesada;
    public AudioClip audioClip;
    public Vector2 initialPosition;
    public Transform mTransform;
    Vector2 mPosition;
    public float minValue;
    public float maxValue;

    void Awake () {

        # region Referencias.

        mTransform = GetComponent<Transform> ();

        #endregion

    }

    void Start () {
        
        // Hit window is timeMoment ± offsetMomentTime, with defaults 5.63 to 6.63; set once here,
        // so later field edits don't move it.
        minValue = timeMoment - offsetMomentTime;
        maxValue = timeMoment + offsetMomentTime;

        mTransform.position = initialPosition;                  // Saca el objeto de la nota.

    }

    // Para mover la nota secuencialmente a vel [UnidadUnity/s]
    void Update () {

        // Mover izquierda.

        mPosition.x = mTransform.position.x - Time.deltaTime* velocity;
        mPosition.y = initialPosition.y;
        // Assigning a Vector2 sets z to 0, and y stays pinned to initialPosition.
        mTransform.position = mPosition;
        
    }      

}
