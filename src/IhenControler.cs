/*
 * Runs the stage rounds. Each trigger entry fades the linked AntenController over two seconds. It
 * then raises the static exit counter on a changed round (normalRound 0) or resets it otherwise,
 * and rerolls the stage. Update shows exit as a sprite taken from exitNum. TeleportControler
 * updates the same statics with the opposite rule.
 */
using System.Collections;
using UnityEngine;

public class IhenControler : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances: 0 marks a round with one altered stage, 1 a normal one.
    /// </summary>
    public static int normalRound = 1;

    [SerializeField]
    private Sprite[] exitNum;
    [SerializeField]
    private GameObject exitNumber;

    private SpriteRenderer num_SpriteRenderer;
    public GameObject[] stage;

    public static int exit = 0;

    public AntenController targetTransparency; // フェードさせるオブジェクト
    public GameObject targetObject; // SpriteRenderer を持つオブジェクト

    void Start()
    {
        Debug.Log(stage[0].layer);
        num_SpriteRenderer = exitNumber.GetComponent<SpriteRenderer>();
    }

    public void Delet()
    {
        // Resets stage 0 and stages 2–5 to sorting order 0 and no vertical flip; stage 1 is left
        // alone.
        stage[0].GetComponent<SpriteRenderer>().sortingOrder = 0;
        stage[2].GetComponent<SpriteRenderer>().flipY = false;
        stage[3].GetComponent<SpriteRenderer>().flipY = false;
        stage[4].GetComponent<SpriteRenderer>().flipY = false;
        stage[5].GetComponent<SpriteRenderer>().flipY = false;
    }

    public void IhenGenerate()
    {
        Delet();

        if (exit == 0) { }

        else
        {

            // The int overload excludes the upper bound, so this gives 0 or 1.
            normalRound = UnityEngine.Random.Range(0, 2);

            if (normalRound == 0)
            {


                // Gives 1–5 with the upper bound excluded, and each case alters exactly one stage.
                switch (UnityEngine.Random.Range(1, 6))
                {
                    case 1:
                        stage[0].GetComponent<SpriteRenderer>().sortingOrder = 4;
                        break;
                    case 2:
                        stage[2].GetComponent<SpriteRenderer>().flipY = true;
                        break;
                    case 3:
                        stage[3].GetComponent<SpriteRenderer>().flipY = true;
                        break;
                    case 4:
                        stage[4].GetComponent<SpriteRenderer>().flipY = true;
                        break;
                    case 5:
                        stage[5].GetComponent<SpriteRenderer>().flipY = true;
                        break;
                }

            }


        }


    }//IhenGenerate

    public IEnumerator FadeOut(float duration)//フェードアウトメソッド派登場！！！！！！！！！！！！
    {
        Debug.Log("左");

        float elapsed = 0f;
        while (elapsed < duration)
        {
            // elapsed / duration runs from 0 toward 1, so with duration 2 alpha is 0.5 after one
            // second.
            float alpha = Mathf.Lerp(1f, 0f, elapsed / duration); // 1 → 0
            targetTransparency.SetAlpha(alpha);
            elapsed += Time.deltaTime;
            yield return null;
        }
        // The loop can stop above zero, so the final alpha is forced here.
        targetTransparency.SetAlpha(0f); // 最終状態を確実に透明に

    }//FadeOut	//フェードアウトメソッド退場！！！！！！！！！！！！

    private void OnTriggerEnter2D(Collider2D collision)
    {
        StartCoroutine(FadeOut(2f)); // 2秒かけてフェードアウトするメソッド呼び出し



        if (normalRound == 0)
        {

            if (exit < 8)
            {
                exit += 1;
            }

        }//足し算


        else
        {

            // A trigger entry during a normal round clears progress and shows stage 1 again.
            exit = 0;
            stage[1].SetActive(true);

        }//０にする

        IhenGenerate();

    }//OnTriggerEnter2D





    void Update()
    {



        num_SpriteRenderer.sprite = exitNum[exit];

        // While exit is 0, changes are cleared and the round is forced normal every frame.
        if (exit == 0)
        {
            Delet();
            normalRound = 1;

        }//EXIT次第で変化するメソッ都群


        SpriteRenderer sr = targetObject.GetComponent<SpriteRenderer>();
        if (sr != null)
        {
            if (sr.color.a == 100)
            {
                normalRound = 0; // コネクターに接触（条件を満たした時）
            }
        }
        else
        {
            Debug.LogWarning("SpriteRenderer が見つかりません！");
        }


    }//Update

}//class
