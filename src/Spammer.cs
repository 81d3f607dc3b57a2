/*
 * Builds a fixed chart of timed notes in two lanes and spawns a prefab for each one when
 * Base.INSTANCE.mTime reaches its spawn time. Awake turns each chart row into a DataNote. Spawn
 * time and target moment are the chart time shifted by spamTimeOffset and by playTimeOffset. The
 * start position is arriba for lane 0 and abajo for lane 1. Update checks only the front of the
 * list, so the rows must stay in ascending time order, as the chart keeps them. It copies each
 * DataNote onto the Nota component of the spawned object.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct DataNote
{
    /// <summary>
    /// Lane 0 or 1, which Base matches against Fire1 and Fire2.
    /// </summary>
    public int keyNote;
    /// <summary>
    /// Clock time at which Update instantiates the note.
    /// </summary>
    public float spamTime;
    /// <summary>
    /// Chart time plus playTimeOffset, handed on to the spawned Nota.
    /// </summary>
    public float timeMoment;
    /// <summary>
    /// The same offSet value for every note.
    /// </summary>
    public float offsetMomentTime;
    public Vector2 initialPosition;
    public AudioClip audioClip;
}

public class Spammer : MonoBehaviour
{
    public GameObject prefab;
    public Vector2 arriba;
    public Vector2 abajo;
    public AudioClip cancionAbajo;
    public AudioClip cancionMedio;
    public AudioClip cancionAlto;
    public float spamTimeOffset;
    public float playTimeOffset;
    public float offSet;
    public List<DataNote> notas;

    /// <summary>
    /// Converts the chart into spawn data once. Lanes chosen by randomLane are fixed here for the
    /// whole run.
    /// </summary>
    void Awake()
    {
        notas = new List<DataNote>();
        foreach (Aux dataRow in dataSetGenrate())
        {
            DataNote nota = new DataNote();
            nota.audioClip = dataRow.clip;
            nota.keyNote = dataRow.esArriba;
            // With spamTimeOffset 1.5, the row at 3.4286 spawns once mTime reaches 4.9286.
            nota.spamTime = dataRow.time + spamTimeOffset;
            nota.offsetMomentTime = offSet;
            nota.timeMoment = dataRow.time + playTimeOffset;
            // randomLane yields only 0 or 1, so one of these two branches always sets the
            // position; any other value would leave it at the zero vector.
            if(dataRow.esArriba == 0)
            {
                nota.initialPosition = arriba;
            }
            if (dataRow.esArriba == 1)
            {
                nota.initialPosition = abajo;
            }
            notas.Add(nota);
        }
    }

    private struct Aux
    {
        public float time;
        public int esArriba;
        public AudioClip clip;
    }

    /// <summary>
    /// Rows are in ascending time order, which Update depends on. Each lane's clip is tied to it:
    /// lane 1 rows use cancionAbajo, lane 0 rows use cancionAlto and randomly laned rows use
    /// cancionMedio.
    /// </summary>
    private List<Aux> dataSetGenrate()
    {
        List<Aux> dataNotes = new List<Aux>();
        dataNotes.Add(new Aux() { time = 0, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 3.4286f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 6.8571f, esArriba = 0, clip = cancionAlto });
      dataNotes.Add(new Aux() { time = 8.5714f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 10.2857f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 13.7143f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 18.8571f, esArriba = 0, clip = cancionAlto });
      dataNotes.Add(new Aux() { time = 20.5714f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 24f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 27.4286f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 29.1429f, esArriba = 0, clip = cancionAlto });
      dataNotes.Add(new Aux() { time = 30.8571f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 44.5714f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 46.5f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 48f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 48.2413f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 49.5f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 50.1429f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 51.4286f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 52.9286f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 53.5714f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 54.8571f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 56.1429f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 57f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 58.2857f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 58.9286f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 60f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 60.6429f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 61.7143f, esArriba = 0, clip = cancionAlto });
      dataNotes.Add(new Aux() { time = 62.3571f, esArriba = 0, clip = cancionAlto });
      dataNotes.Add(new Aux() { time = 63.4286f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 64.0714f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 65.1429f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 65.7857f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 66.8571f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 67.5f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 68.5714f, esArriba = 0, clip = cancionAlto });
      dataNotes.Add(new Aux() { time = 69.2143f, esArriba = 0, clip = cancionAlto });
      dataNotes.Add(new Aux() { time = 70.2857f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 70.9286f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 72f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 75.4286f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 78.8571f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 82.2857f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 85.7143f, esArriba = 1, clip = cancionAbajo });
      dataNotes.Add(new Aux() { time = 89.1429f, esArriba = 0, clip = cancionAlto });
      dataNotes.Add(new Aux() { time = 92.5714f, esArriba = randomLane(), clip = cancionMedio });
      dataNotes.Add(new Aux() { time = 96, esArriba = 1, clip = cancionAbajo });
        return dataNotes;
    }

    // Update is called once per frame
    void Update()
    {
        // Once the chart is used up, nothing more spawns.
        if (notas.Count == 0)
        {
            return;
        }
        DataNote notaData = notas[0];
        // At most one note spawns per frame; if two spawn times pass in the same frame, the second
        // waits for the next frame.
        if (Base.INSTANCE.mTime >= notaData.spamTime)
        {
            notas.RemoveAt(0);
            // The note starts at its lane position with no rotation.
            GameObject objeto = Instantiate(prefab, notaData.initialPosition, Quaternion.identity);
            Nota nota = objeto.GetComponent<Nota>();
            nota.initialPosition = notaData.initialPosition;
            nota.timeMoment = notaData.timeMoment;
            nota.offsetMomentTime = notaData.offsetMomentTime;
            nota.keyNote = notaData.keyNote;
            nota.audioClip = notaData.audioClip;
        }
    }

    /// <summary>
    /// The integer overload excludes the upper bound, so this returns 0 or 1.
    /// </summary>
    int randomLane()
    {
        return Random.Range(0, 2);
    }
}
