/*
 * Checks the game scene by driving the engine stub frame by frame with a fixed 0.01 second step
 * and with buttons put into Input.held. Each test's constructor registers the scenes, asks for the
 * game scene and runs one frame, so every test starts on a freshly built scene. The helpers hold
 * buttons for whole frames and step until a note can be processed. The tests cover the spawn
 * schedule, note movement, hits, the kinds of miss and the single Base instance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Base.INSTANCE, Time and Input are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    const float dt = 0.01f;
    Base juez;
    Spammer spammer;

    public GameTests()
    {
        Scenes.Register();
        // The pending load runs at the start of Frame, before Wake, Start and Update, so after
        // this one frame the new Base has woken and Base.INSTANCE points at it.
        SceneManager.LoadSceneAsync(1);
        Engine.Frame(dt);
        juez = Base.INSTANCE;
        spammer = Engine.objects.Find(o => o.name == "Spammer").GetComponent<Spammer>();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(dt);
        }
    }

    /// <summary>
    /// GetButtonDown is true only on the first held frame. Clearing afterwards lets the next Press
    /// count as a new press. For example, Press("Fire1", 5) gives one press down.
    /// </summary>
    static void Press(string button, int frames = 1)
    {
        Input.held.Add(button);
        Frames(frames);
        Input.held.Clear();
    }

    static Nota[] Notas()
    {
        return Engine.objects.Select(o => o.GetComponent<Nota>()).Where(n => n != null).ToArray();
    }

    /// <summary>
    /// Steps frames until some note can be processed; after lets a caller skip a note still in the
    /// trigger that it has already used.
    /// </summary>
    static Nota NextInTrigger(Nota after = null)
    {
        Nota nota;
        while ((nota = Notas().FirstOrDefault(n => n.sePuedeProcesar && n != after)) == null)
        {
            Engine.Frame(dt);
        }
        return nota;
    }

    float Alpha()
    {
        return juez.panel.color.a;
    }

    [Fact]
    public void PlayLoadsTheGameScene()
    {
        SceneManager.LoadSceneAsync(0);
        Engine.Frame(dt);
        // The old Base was removed with the game scene, and a destroyed object compares equal to
        // null even though INSTANCE still holds it.
        Assert.True(Base.INSTANCE == null);
        Scenes.menu.PlayGame();
        Engine.Frame(dt);
        Base nuevo = Engine.objects.Find(o => o.name == "Base").GetComponent<Base>();
        Assert.Same(nuevo, Base.INSTANCE);
        spammer = Engine.objects.Find(o => o.name == "Spammer").GetComponent<Spammer>();
        // All 48 notes are either still queued or already spawned.
        Assert.Equal(48, spammer.notas.Count + Notas().Length);
    }

    [Fact]
    public void SpawnsEachNoteOnItsLaneAtItsTime()
    {
        for (int i = 0; i < spammer.notas.Count; i++)
        {
            DataNote data = spammer.notas[i];
            Assert.True(i == 0 || spammer.notas[i - 1].spamTime <= data.spamTime);
            Assert.True(data.audioClip == spammer.cancionMedio || data.audioClip == (data.keyNote == 0 ? spammer.cancionAlto : spammer.cancionAbajo));
            Assert.Equal(data.keyNote == 0 ? spammer.arriba : spammer.abajo, data.initialPosition);
        }
        DataNote next = spammer.notas[0];
        // The constructor's frame already spawned one note, leaving 47 queued until mTime reaches
        // the next spamTime.
        while (juez.mTime < next.spamTime)
        {
            Assert.Equal(47, spammer.notas.Count);
            Engine.Frame(dt);
        }
        Assert.Equal(46, spammer.notas.Count);
        Nota nota = Notas().Last();
        Assert.Equal(next.initialPosition, (Vector2)nota.gameObject.transform.position);
        Assert.Equal(next.initialPosition, nota.initialPosition);
        Assert.Equal(next.spamTime + spammer.playTimeOffset, nota.timeMoment);
        Assert.Equal(spammer.offSet, nota.offsetMomentTime);
        Assert.Equal(next.keyNote, nota.keyNote);
        Assert.Same(next.audioClip, nota.audioClip);
    }

    [Fact]
    public void NoteSlidesLeftOnItsLaneWithItsWindow()
    {
        Nota nota = Notas().Single();
        Frames(10);
        // 10 frames of 0.01 s at 1.5 units a second move the note 0.15, so x is about 2.85.
        Assert.Equal(3 - 10 * dt * nota.velocity, nota.gameObject.transform.position.x, 4);
        Assert.Equal(-1, nota.gameObject.transform.position.y);
        Assert.Equal(nota.timeMoment - 0.5f, nota.minValue);
        Assert.Equal(nota.timeMoment + 0.5f, nota.maxValue);
    }

    [Fact]
    public void HitScoresAndShowsIt()
    {
        // A press with no note in the trigger is a miss and raises the alpha, so before is above
        // zero and the hit can be seen lowering it.
        Press("Fire1");
        float before = Alpha();
        Nota nota = NextInTrigger();
        Press(nota.keyNote == 0 ? "Fire1" : "Fire2");
        Assert.Equal("1", juez.puntosTexto.text);
        Assert.Same(juez.spriteBackgroundArray[1], juez.backGroundRender.sprite);
        Assert.Equal(1, juez.noirAnimator.layerWeights[1]);
        Assert.Equal(1, juez.solAnimator.layerWeights[1]);
        Assert.Same(nota.audioClip, juez.GetComponent<AudioSource>().played.Single());
        Assert.True(Alpha() < before);
        TimeGoodPulse pulse = juez.GetComponent<TimeGoodPulse>();
        Assert.True(pulse.gameObject.activeSelf);
        Assert.Contains(pulse.imageRender.sprite, pulse.spritesInvertido);
        // The pulse lasts 1 s, which is 100 frames, so after 105 frames it is hidden. The hit note
        // is still there, then gone 0.1 s later.
        Frames(105);
        Assert.False(pulse.gameObject.activeSelf);
        Assert.True(nota != null);
        Frames(10);
        Assert.True(nota == null);
    }

    [Fact]
    public void MissesDarkenThePanelAndLeaveTheScore()
    {
        // Each miss adds stepColor × dt = 10 × 0.01 = 0.1 to the alpha.
        float step = juez.stepColor * dt;
        // A held button with no note in the trigger: one press, one miss.
        Press("Fire1", 5);
        Assert.Equal(step, Alpha(), 4);
        // The wrong button.
        Nota nota = NextInTrigger();
        Press(nota.keyNote == 0 ? "Fire2" : "Fire1");
        Assert.Equal(2 * step, Alpha(), 4);
        // The right button before the note's window opens.
        nota = NextInTrigger(nota);
        // Moving the window's start past the current time makes the right button too early.
        nota.minValue = juez.mTime + 0.1f;
        Press(nota.keyNote == 0 ? "Fire1" : "Fire2");
        Assert.Equal(3 * step, Alpha(), 4);
        // A note left alone is missed once it leaves the trigger, and leaves the queue.
        nota = NextInTrigger(nota);
        // No miss counts while the note is still in the trigger.
        while (nota.sePuedeProcesar)
        {
            Assert.Equal(3 * step, Alpha(), 4);
            Engine.Frame(dt);
        }
        Frames(10);
        Assert.Equal(4 * step, Alpha(), 4);
        Assert.Equal("0", juez.puntosTexto.text);
    }

    [Fact]
    public void SecondBaseRemovesOnlyItsOwnComponent()
    {
        // This Base wakes when INSTANCE is already set, so it drops only its own Base component.
        // That component leaves the list, so GetComponent gives null, while the Rigidbody2D
        // remains.
        GameObject otro = new GameObject("Base");
        Rigidbody2D cuerpo = otro.AddComponent<Rigidbody2D>();
        otro.AddComponent<Base>();
        Engine.Frame(dt);
        Assert.Same(juez, Base.INSTANCE);
        Assert.True(otro.GetComponent<Base>() == null);
        Assert.Same(cuerpo, otro.GetComponent<Rigidbody2D>());
    }
}
