/*
 * Trigger with the opposite rule to IhenControler. It fades the linked object, adds to exit (up to
 * 8) on a normal round and resets exit otherwise, then rerolls through the IhenControler on
 * tereportfalse. It hides itself once exit reaches 8 in a normal round.
 */
using System.Collections;
using UnityEngine;

public class TeleportControler : MonoBehaviour
{
    [SerializeField]
    private GameObject tereportfalse;

    private IhenControler ihenController;

    public AntenController targetTransparency;  // フェードさせるオブジェクト

    void Start()
    {
        ihenController = GetComponent<IhenControler>();
        // The IhenControler used is the one on tereportfalse, since this assignment replaces the
        // value from the line above.
        ihenController = tereportfalse.GetComponent<IhenControler>();
    }


    public IEnumerator FadeOut(float duration)//フェードアウトメソッド派登場！！！！！！！！！！！！
    {
        Debug.Log("右");


        float elapsed = 0f;
        while (elapsed < duration)
        {
            float alpha = Mathf.Lerp(1f, 0f, elapsed / duration); // 1 → 0
            targetTransparency.SetAlpha(alpha);
            elapsed += Time.deltaTime;
            yield return null;
        }
        targetTransparency.SetAlpha(0f); // 最終状態を確実に透明に

    }//FadeOut	//フェードアウトメソッド退場！！！！！！！！！！！

    private void OnTriggerEnter2D(Collider2D collision)
    {
        StartCoroutine(FadeOut(2f)); // 2秒かけてフェードアウトするメソッド呼び出し

        if (IhenControler.normalRound == 1)
        {

            if (IhenControler.exit < 8)
            {
                IhenControler.exit += 1;
            }

        }
        // if文で加算する

        else
        {
            IhenControler.exit = 0;
        }
        ihenController.IhenGenerate();

    }//OnTriggerEnter2D

    void Update()
    {
        if (IhenControler.exit == 8 && IhenControler.normalRound == 1)
        {
            gameObject.SetActive(false);
        }



    }

}//class
