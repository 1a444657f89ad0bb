/*
 * Plays a comic sequence as a chain of coroutines. Start launches the first one, and each waits a
 * fixed delay, enables the next panel's Animator and then starts the following step. The last step
 * asks fadingScreenCtrl to fade in. FixedUpdate loads scene build index 2 once the fader reports
 * fadedOUT.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Komiksas : MonoBehaviour
{
    public SpriteRenderer pirmas;
    public SpriteRenderer antras;
    public SpriteRenderer trecias;
    public SpriteRenderer ketvirtas;
    public SpriteRenderer penktas;
    public SpriteRenderer sestas;
    public SpriteRenderer septintas;

    private Color spalvaPirmas;
    private Color spalvaAntras;
    private Color spalvaTrecias;
    private Color spalvaKetvirtas;
    private Color spalvaPenktas;
    private Color spalvaSestas;
    private Color spalvaSeptintas;

    public Transform pos1, pos2, pos3;
    private Vector2 pos1Vector, pos2Vector;
    private Vector2 nextPos;
    public float speed;

    private Rigidbody2D rb;

    public FadingScreenCtrl fadingScreenCtrl;
    void Start()
    {
        StartCoroutine(Pirmas());


    }

    void FixedUpdate()
    {
        Moving(speed);
        // This is checked every physics step, so the scene loads on the first step where fadedOUT
        // is true.
        if (fadingScreenCtrl.fadedOUT)
        {
            SceneManager.LoadScene(2);
        }
    }

    /// <summary>
    /// Raises the material alpha from 0.05 in steps of 0.05 every 0.08 s while keeping the RGB,
    /// about 20 steps or roughly 1.6 s in all. Floating-point accumulation decides whether the
    /// final step at 1.0 runs.
    /// </summary>
    IEnumerator Pasviesinam(SpriteRenderer komiksoNumeris)
    {
        float alpha = .05f;
        while (alpha <= 1)
        {
            komiksoNumeris.material.color = new Color(komiksoNumeris.material.color.r, komiksoNumeris.material.color.g, komiksoNumeris.material.color.b, alpha);
            yield return new WaitForSeconds(0.08f);
            alpha += 0.05f;
        }
    }

    /// <summary>
    /// Draws only in the editor, and pos1 and pos2 must be assigned for it to work.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.DrawLine(pos1.position, pos2.position);
    }

    public Animator pirmasAnim;
    public Animator antrasAnim;
    public Animator treciasAnim;
    public Animator ketvirtasAnim;
    public Animator penktasAnim;
    public Animator sestasAnim;
    public Animator septintasAnim;
    public Animator stumdymoAnim;
    public void Moving(float x)
    {

    }
    /// <summary>
    /// Timeline measured from Start: panel 1 at 0.3 s, then 2, 3 and 4 at 1.3, 2.3 and 3.3 s.
    /// stumdymoAnim starts at 4.3 s, panel 5 at 6.8 s and panel 6 at 8.8 s. The "test" bool is set
    /// at 11.8 s, panel 7 starts at 15.8 s and the fade-in at 18.8 s.
    /// </summary>
    IEnumerator Pirmas()
    {
        yield return new WaitForSeconds(.3F);
        pirmasAnim.enabled = true;
        StartCoroutine(Antras());
    }
    IEnumerator Antras()
    {
        yield return new WaitForSeconds(1);
        antrasAnim.enabled = true;
        StartCoroutine(Trecias());
    }
    IEnumerator Trecias()
    {

        yield return new WaitForSeconds(1);
        treciasAnim.enabled = true;
        StartCoroutine(Ketvirtas());
    }
    IEnumerator Ketvirtas()
    {
        yield return new WaitForSeconds(1);
        ketvirtasAnim.enabled = true;
        StartCoroutine(Penktas());
    }
    IEnumerator Penktas()
    {
        yield return new WaitForSeconds(1);
        stumdymoAnim.enabled = true;
        yield return new WaitForSeconds(2.5f);
        penktasAnim.enabled = true;
        StartCoroutine(Sestas());
    }
    IEnumerator Sestas()
    {
        yield return new WaitForSeconds(2);
        sestasAnim.enabled = true;
        StartCoroutine(Septintas());
    }
    IEnumerator Septintas()
    {
        yield return new WaitForSeconds(3);
        // stumdymoAnim was enabled in Penktas, so this parameter change reaches an Animator that
        // is already running.
        stumdymoAnim.SetBool("test", true);
        yield return new WaitForSeconds(4);
        septintasAnim.enabled = true;
        StartCoroutine(Continue());
    }
    IEnumerator Continue()
    {
        yield return new WaitForSeconds(3);
        fadingScreenCtrl.FadeINCaller();
    }


}
