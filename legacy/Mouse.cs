/*
 * Runs a mouse that, when a Cell touches it, removes the Cell, costs the board 5 energy, adds one
 * to nums[3], and then removes itself. If autoRemove is set, it also removes itself once its timer
 * runs out. Clear unregisters the mouse from the board before destroying its GameObject.
 */
using UnityEngine;

public class Mouse : MonoBehaviour
{
    public Board board { get; set; }
    BoxCollider2D boxcollider;
    public bool autoRemove = false;
    private float timer;
    public GameObject cdbar { get; set; }
    public AudioSource audio;

    void Awake()
    {
        boxcollider = GetComponent<BoxCollider2D>();

        // Integer range, so auto-removal comes after 5 to 9 seconds.
        timer = UnityEngine.Random.Range(5, 10);
    }

    void OnEnable()
    {
        audio.Play();
        GetComponent<SpriteRenderer>().enabled = true;
    }

    void Update()
    {
        if (autoRemove)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
                Clear();
        }
    }

    public void Clear()
    {
        board.RemoveMouse(this);
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Cell")
        {
            audio.Play();
            Cell cell = collider.GetComponent<Cell>();
            board.RemoveCell(cell);
            board.ReduceEnergy(5);
            board.nums[3]++;
            Clear();
        }
    }
}
