/*
 * Runs a hero introduction that the player steps through by clicking. Start hides the object, and
 * Show re-enables it and starts coPerform. The coroutine fades in the dark background and a
 * greeting. For each of four heroes it then shows that hero's sprites and text and waits for a
 * click, which OnClick records in clicked. After the last hero, one more click fades everything
 * out and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirstCharsPresentation : AE.Button
{

  private enum State
  {
    ShowUnit1,
    ShowUnit2,
    ShowUnit3,
    ShowUnit4
  }

  public SpriteRenderer charbg;
  public SpriteRenderer[] icons;

  public tk2dBaseSprite bgdark;

  public TMPro.TextMeshPro lb_desc;

  public Sprite[] bigIcons;
  public Sprite[] smallIcons;

  /// <summary>
  /// Indexed by hero number 0 to 3, matching bigIcons and smallIcons, which also need four entries.
  /// </summary>
  string[] charDescs = new string[]
  {
    "Un patan de treaba. Poate shinkui cu zubacistka lui dofiga popor inamic!",
    "O fetita mindra si foloseste arcu contra baietilor din tabara adversara!",
    "Cum in puterea pozitiva se poate petrece fara draci si fireball-urile lor!",
    "Mosneagu a ramas fara babuta si isi gasete alinare arzind si distrugind tot felu de scheleti!"
  };

  State state = State.ShowUnit1;
  bool clicked = false;

  protected override void Start()
  {
    base.Start();

    Active = false;
    gameObject.SetActive(false);
    AE.Utils.FadeRecursive(transform, false, 0f, 0f);
  }

  protected override void OnClick()
  {
    base.OnClick();
    clicked = true;
  }

  public void Show()
  {
    AE.Utils.FadeRecursive(transform, false, 0f, 0f);
    gameObject.SetActive(true);
    // Started by name, so calling Show again while it runs starts a second copy.
    StartCoroutine("coPerform");
  }

  IEnumerator coPerform()
  {
    Active = false;

    state = State.ShowUnit1;

    // Clears every hero icon, so only heroes already presented appear.
    for (int i = 0; i < icons.Length; i++)
      icons[i].sprite = null;

    AE.Utils.FadeRecursive(bgdark.transform, true, 1f, 0f);


    // The greeting appears after 0.5 s, holds for 1.5 s and fades for 0.5 s, so the first hero
    // shows about 2.5 s after Show.
    yield return new WaitForSeconds(0.5f);

    lb_desc.text = "Meet your new heroes!";
    AE.Utils.FadeRecursive(lb_desc.transform, true, 0.5f, 0f);

    yield return new WaitForSeconds(1.5f);

    AE.Utils.Fade(lb_desc.transform, false, 0.5f, 0f);

		yield return new WaitForSeconds(0.5f);

		int index = 0;
    // Clicks only count once Active is set; a click left from an earlier run is dropped, so the
    // first hero waits for a new one.
    clicked = false;
    Active = true;

    while (index < 4)
    {
      AE.Utils.print("index : " + index);
      // The icon frames fade in only once, with the first hero.
      if (index == 0)
        for (int i = 0; i < icons.Length; i++)
          AE.Utils.Fade(icons[i].transform.parent, true, 0.5f, 0f);

      icons[index].sprite = smallIcons[index];
      charbg.sprite = bigIcons[index];

      lb_desc.text = charDescs[index];
      AE.Utils.FadeRecursive(charbg.transform, true, 0.5f, 0f);
      AE.Utils.Fade(lb_desc.transform, true, 0.5f, 0f);

      // Polls once per frame until OnClick sets clicked.
      while (!clicked)
      {
        yield return new WaitForEndOfFrame();
      }

      // Only heroes 0 to 2 fade out; the last hero's picture stays until the closing click.
      if (index < 3)
      {
        AE.Utils.FadeRecursive(charbg.transform, false, 0.5f, 0f);


					AE.Utils.Fade(lb_desc.transform, false, 0.5f, 0f);
				}

			yield return new WaitForSeconds(0.5f);

      AE.Utils.FadeRecursive(icons[index].transform, true, 0.5f, 0f);

      // For heroes 0 to 2 this line is replaced in the same frame by the next description, so it
      // is only seen after the fourth hero.
      lb_desc.text = "Cu baietii istea pizdets la tata lumea! Hai fugiti si dai pizdeala!";
      AE.Utils.Fade(lb_desc.transform, true, 0.5f, 0f);


      clicked = false;
      index++;
    }

    while (!clicked)
    {
      yield return new WaitForEndOfFrame();
    }

    AE.Utils.FadeRecursive(transform, false, 0.5f, 0f);

    yield return new WaitForSeconds(0.5f);

    gameObject.SetActive(false);
  }

}
