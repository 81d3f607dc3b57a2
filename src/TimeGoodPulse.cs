/*
 * Shows a random sprite from the normal or inverted set on an image, activates the target object,
 * then hides it after duration seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeGoodPulse : MonoBehaviour
{
    public Sprite[] sprites;
    public Sprite[] spritesInvertido;
    public Image imageRender;
    public GameObject gameObject;
    public float duration;
    float time;
    bool show;

    private void Update()
    {
        if(show && Time.time > time)
        {
            show = false;
            gameObject.SetActive(false);
        }
    }

    public void GoodMessage(bool invertido)
    {
        show = true;
        // The index is drawn from the length of sprites but also used on spritesInvertido, which
        // therefore needs at least as many entries.
        int index = Random.Range(0, sprites.Length);
        time = Time.time + duration;
        if (invertido)
        {
            imageRender.sprite = spritesInvertido[index];
        }
        else
        {
            imageRender.sprite = sprites[index];
        }
        gameObject.SetActive(true);
    }
}
