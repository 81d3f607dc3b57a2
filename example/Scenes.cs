// The host's part that Unity's scene files would hold: the menu and the game, built in code,
// with blank placeholder art and sound.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Set each time the menu scene is built. Once the game scene replaces it, the old ChangeScene
    /// is destroyed and compares equal to null, so Program's Enter check stops calling PlayGame.
    /// </summary>
    public static ChangeScene menu;

    /// <summary>
    /// The build settings: index 0 is the menu and 1 the game.
    /// </summary>
    public static void Register()
    {
        // The position in the array is the build index, so LoadSceneAsync(0) builds the menu and
        // LoadSceneAsync(1) builds the game.
        SceneManager.scenes = new System.Action[] { Menu, Game };
    }

    static void Menu()
    {
        menu = new GameObject("Menu").AddComponent<ChangeScene>();
    }

    static void Game()
    {
        GameObject baseObject = new GameObject("Base");
        Base juez = baseObject.AddComponent<Base>();
        TimeGoodPulse pulse = baseObject.AddComponent<TimeGoodPulse>();
        baseObject.AddComponent<AudioSource>();
        baseObject.AddComponent<Rigidbody2D>();
        // The Base stays at the origin, so this 0.5 by 4 box covers x from -0.25 to 0.25 across
        // both lanes at y 1 and -1. Program draws that x as the | column.
        Collider2D trigger = baseObject.AddComponent<Collider2D>();
        trigger.size = new Vector2(0.5f, 4);
        trigger.isTrigger = true;
        juez.noirAnimator = new GameObject("Noir").AddComponent<Animator>();
        juez.solAnimator = new GameObject("Sol").AddComponent<Animator>();
        juez.spriteBackgroundArray = Sprites("fondo");
        juez.backGroundRender = new GameObject("Fondo").AddComponent<SpriteRenderer>();
        juez.backGroundRender.sprite = juez.spriteBackgroundArray[0];
        juez.stepColor = 10;
        juez.maxStep = 0.8f;
        juez.panel = new GameObject("Panel").AddComponent<Image>();
        juez.puntosTexto = new GameObject("Puntos").AddComponent<Text>();
        juez.puntosTexto.text = "0";
        pulse.sprites = Sprites("bien");
        pulse.spritesInvertido = Sprites("bienInvertido");
        pulse.imageRender = new GameObject("Bien").AddComponent<Image>();
        // Points the pulse at the Bien image's object, so its SetActive shows or hides that image
        // while the Base object stays active.
        pulse.gameObject = pulse.imageRender.gameObject;
        pulse.gameObject.SetActive(false);
        pulse.duration = 1;

        // Built out of the scene, so Frame never updates the prefab; Spammer copies it through
        // Instantiate.
        GameObject prefab = new GameObject("Nota", false);
        // The note starts at x 3 and moves 1.5 units a second, so it reaches the trigger at x 0 in
        // 2 seconds. That matches playTimeOffset below.
        prefab.AddComponent<Nota>().velocity = 1.5f;
        prefab.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        Spammer spammer = new GameObject("Spammer").AddComponent<Spammer>();
        spammer.prefab = prefab;
        spammer.arriba = new Vector2(3, 1);
        spammer.abajo = new Vector2(3, -1);
        spammer.cancionAbajo = new AudioClip { name = "abajo", length = 1 };
        spammer.cancionMedio = new AudioClip { name = "medio", length = 1 };
        spammer.cancionAlto = new AudioClip { name = "alto", length = 1 };
        spammer.spamTimeOffset = 0;
        spammer.playTimeOffset = 2;
        spammer.offSet = 0.5f;
    }

    static Sprite[] Sprites(string name)
    {
        // Three blank sprites named after the prefix, for example fondo0, fondo1 and fondo2.
        // Program prints these names.
        return Enumerable.Range(0, 3).Select(i => new Sprite { name = name + i }).ToArray();
    }
}
