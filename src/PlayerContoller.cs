/*
 * Moves the player from horizontal input and sets the Run animation and facing. Any trigger
 * contact either sends the player back to the start or, past x 30, loads the clear scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class PlayerContoller : MonoBehaviour
{

    private Rigidbody2D _rb2D;

    [SerializeField] private float walkSpade;

    //３ｄの空間から自分の位置を取ってく与えてほしい！
    private Vector3 walkVector;
    private Animator animator;
    private SpriteRenderer _spriteRenderer;


    void Start()
    {
        transform.position = new Vector3(-10, -0.8f, 0);
        _rb2D = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }


    void FixedUpdate()
    {
        float x = Input.GetAxisRaw("Horizontal");
        walkVector.x = x * walkSpade;
        // walkVector.y is never set, so vertical velocity is overwritten with 0 every physics
        // step.
        _rb2D.velocity = walkVector;

        animator.SetBool("Run", Mathf.Abs(x) > 0.01);
        if (Mathf.Abs(x) > 0.1)
        {
            // Facing changes only above a small input threshold, so releasing the key keeps the
            // last direction.
            _spriteRenderer.flipX = x < 0;
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (transform.position.x < 30)
        {
            transform.position = new Vector3(-10, -0.8f, 0);
        }

        else
        {
            Debug.Log("クリア");
            SceneManager.LoadScene("ClearScenes");
        }
    }


}
