/*
 * Runs a seat that spawns a customer with one or two random food orders after a short delay,
 * serves those orders when matching Cells collide with it, and then sends the customer away. While
 * the seat is empty, Update counts the spawn timer down. Sit shows the customer and waits out its
 * patience. OnTriggerEnter2D matches each Cell against the orders, and once none remain, Eat takes
 * over and ends in Leave. Leave resets the seat, takes energy from the board if orders were left
 * unserved, and restarts the timer. The board and cdbar properties must be set before Start and
 * Update run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Customer : MonoBehaviour
{
    BoxCollider2D boxcollider;

    GameObject goCumstomer;
    SpriteRenderer role;
    SpriteRenderer[] sporders = new SpriteRenderer[2];
    SpriteRenderer[] spfoods = new SpriteRenderer[2];
    GameObject goFancy;

    public Board board { get; set; }

    List<int> orders = new List<int>();
    List<int> foods = new List<int>();

    public int TemplateID { get; set; }

    public bool hasCustomer { get; set; }
    private float timer;
    public GameObject cdbar { get; set; }
    private CountDownBehaviour cdBehaviour;

    void Awake()
    {
        boxcollider = GetComponent<BoxCollider2D>();

        goCumstomer = transform.Find("customer").gameObject;
        role = goCumstomer.transform.Find("role").GetComponent<SpriteRenderer>();
        for (int i = 0; i < 2; ++i)
        {
            sporders[i] = goCumstomer.transform.Find("order" + i).GetComponent<SpriteRenderer>();
            spfoods[i] = goCumstomer.transform.Find("food" + i).GetComponent<SpriteRenderer>();
        }

        goFancy = goCumstomer.transform.Find("fancy").gameObject;
        hasCustomer = false;
        goCumstomer.SetActive(false);
        boxcollider.enabled = false;
        // Integer Random.Range excludes its maximum, so the first customer arrives after 1 to 4
        // whole seconds.
        timer = UnityEngine.Random.Range(1, 5);
    }

    void Start()
    {
        cdBehaviour = cdbar.GetComponent<CountDownBehaviour>();
    }

    void Update()
    {
        if (board.isGameOver)
        {
            return;
        }
        if (!hasCustomer)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                // This gives 1 or 2 orders, which matches the two order slots.
                int count = UnityEngine.Random.Range(1, 3);
                int[] tids = new int[count];
                for (int i = 0; i < count; ++i)
                {
                    // Each order is drawn on its own, so both orders can be the same food.
                    int index = UnityEngine.Random.Range(0, board.Foods.Length);
                    tids[i] = board.Foods[index];
                }
                // Sit sets hasCustomer straight away, so this branch does not start a second Sit
                // on the next frame. Patience is between 20 and 40 seconds.
                StartCoroutine(Sit(tids, UnityEngine.Random.Range(20.0f, 40.0f)));
            }
        }
    }

    IEnumerator Sit(int[] orders, float waittime)
    {
        hasCustomer = true;
        goCumstomer.SetActive(true);

        boxcollider.enabled = true;

        goFancy.SetActive(false);

        // Picks one of Customer1 to Customer4. Only the prefab's sprite is copied onto role.
        int id = UnityEngine.Random.Range(1, 5);
        GameObject obj = Singleton<ResourceManager>.Instance.LoadAsset("Prefabs/Character/Customer" + id) as GameObject;
        role.sprite = obj.GetComponentInChildren<SpriteRenderer>().sprite;
        this.orders.Clear();
        for (int i = 0; i < orders.Length; ++i)
        {
            this.orders.Add(orders[i]);
        }
        RefreshOrders();

        cdbar.SetActive(true);
        cdBehaviour.SetTime(waittime);
        yield return new WaitForSeconds(waittime);
        // Calls Leave only when some orders are still unserved. A fully served customer is left to
        // Eat.
        if (this.orders.Count > 0)
        {
            Leave();
        }
    }

    IEnumerator Eat(float time)
    {
        // Disabling the collider stops more Cells from being taken while the customer eats.
        boxcollider.enabled = false;
        cdbar.SetActive(false);

        yield return new WaitForSeconds(time);
        Leave();
    }

    public void Leave()
    {
        Debug.LogFormat("Leave {0}", TemplateID);
        hasCustomer = false;
        goCumstomer.SetActive(false);
        boxcollider.enabled = false;
        // The 8-energy penalty applies only when orders remain, as after a timeout. When Leave
        // comes from Eat, the list is already empty.
        if (orders.Count > 0)
        {
            board.ReduceEnergy(8);
        }
        // Orders are not cleared here; the next Sit clears them before adding new ones.
        foods.Clear();
        cdbar.SetActive(false);
        // The seat stays empty for 2 to 5 seconds before the next customer.
        timer = UnityEngine.Random.Range(2, 6);
        // Stops a pending Sit or Eat so it cannot later call Leave on the next customer.
        StopAllCoroutines();
    }

    /// <summary>
    /// Hides both slots of each row, then shows up to two order icons and two eaten-food icons,
    /// looked up by food id in the config Foods table.
    /// </summary>
    void RefreshOrders()
    {
        for (int i = 0; i < 2; ++i)
        {
            sporders[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < orders.Count && i < 2; ++i)
        {
            int fid = orders[i];
            CfgFood food = CfgManager.GetInstance().Foods[fid];
            sporders[i].gameObject.SetActive(true);
            sporders[i].sprite = Singleton<ResourceManager>.Instance.LoadSprite(food.icon);
        }

        for (int i = 0; i < 2; ++i)
        {
            spfoods[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < foods.Count && i < 2; ++i)
        {
            int fid = foods[i];
            CfgFood food = CfgManager.GetInstance().Foods[fid];
            spfoods[i].gameObject.SetActive(true);
            spfoods[i].sprite = Singleton<ResourceManager>.Instance.LoadSprite(food.icon);
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Cell")
        {
            Cell cell = collider.GetComponent<Cell>();
            int tid = cell.TemplateID;
            bool isRight = false;
            // Only the first matching order is removed. With two identical orders, one Cell fills
            // one of them.
            for (int i = 0; i < orders.Count; ++i)
            {
                int order = orders[i];
                if (tid == order)
                {
                    board.RemoveCell(cell);
                    foods.Add(tid);
                    orders.RemoveAt(i);
                    RefreshOrders();

                    // A Cell that has collided before counts as a fancy delivery: nums[6] goes up
                    // and the fancy marker shows for one second through a DOTween sequence.
                    if (cell.CollisionCount > 0)
                    {
                        board.nums[6]++;
                        goFancy.SetActive(true);
                        Sequence sequence = DOTween.Sequence();
                        sequence.AppendInterval(1.0f)
                            .AppendCallback(() => goFancy.SetActive(false));
                    }

                    Hashtable hashtable = new Hashtable();
                    hashtable["tid"] = cell.TemplateID;
                    hashtable["pos"] = transform.position;
                    NotificationCenter.DefaultCenter().PostNotification(NotificationType.OnEatting, hashtable);
                    Singleton<BattleManager>.Instance.CustomerGetFood(TemplateID, cell.TemplateID, board.mode);

                    isRight = true;
                    break;
                }
            }
            // A non-matching Cell is not removed here. It costs 4 energy and adds one to nums[2].
            if (!isRight)
            {
                board.ReduceEnergy(4);
                board.nums[2]++;
            }
            if (orders.Count == 0)
            {
                StopCoroutine("Sit");
                StartCoroutine(Eat(UnityEngine.Random.Range(1.0f, 3.0f)));
            }
        }
    }
}
