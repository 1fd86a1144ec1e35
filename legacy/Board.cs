/*
 * Runs one timed round of the board: it reads the gate and the chosen pans and foods from
 * BattleManager, builds the customers and pans, and turns upward swipes that start on a pan into
 * launched food. A repeating one-second Counter runs the clock in normal mode and calls Balance
 * when it reaches zero. Eating, pause, resume and prop events arrive through NotificationCenter
 * listeners registered in Awake and removed in OnDestroy. OnEatting adds score and, in normal
 * mode, energy; at 100 energy _switchCrazy switches mode for ten seconds, during which tilt drives
 * gravity and two extra customers appear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Board : MonoBehaviour {

	public BoardMode mode;

    private bool bGamePause;
    private bool bGameOver;
    /// <summary>
    /// Compacted ids with every non-positive entry dropped; filled in Awake.
    /// </summary>
    private int[] foods;
    private int[] pans;
    /// <summary>
    /// Key into spawners of the selected pan, or -1 before the first selection.
    /// </summary>
    private int curPanId = -1;

    private Canvas canvas;
    private Transform UI;

    private List<Cell> listCells = new List<Cell>();
    private Dictionary<int, Customer> customers = new Dictionary<int, Customer>();
    private Dictionary<int, Spawner> spawners = new Dictionary<int, Spawner>();
    private List<Mouse> mouses = new List<Mouse>();

    private int score;
    private int totalTime = 60; // sec
    private float energy;
    /// <summary>
    /// Energy added per eaten food in normal mode; after the first food it stays between 5 and 8.
    /// </summary>
    private float energy_food = 4; // 基础能量值，吃到同种食物会逐渐减小
    private float timer;

    private int lastEattingFood;

	// statistic

    public int[] nums = new int[7];

    /// <summary>
    /// Per-period count of eaten food: slot 0 is normal mode, and each crazy period appends a new
    /// slot that collects its own eats.
    /// </summary>
    private List<int> statistics_nums = new List<int>();

    private Vector2 lastMousePos = Vector2.zero;
    private Dictionary<int, Vector2> touchBeginPosMap = new Dictionary<int, Vector2>();

    public bool isGamePause
    {
        get { return this.bGamePause; }
    } 

    public bool isGameOver
	{
        get { return this.bGameOver; }
	}

	public int[] Foods
    {
        get { return this.foods; }
    }

    public int[] Pans
    {
        get { return this.pans; }
    }

    public int NumCells()
    {
        return listCells.Count;
    }

    /// <summary>
    /// The energy is clamped at 0, but "change" reports the full requested amount even when the
    /// clamp took less.
    /// </summary>
    public void ReduceEnergy(float value)
    {
        this.energy = Mathf.Max(0, this.energy - value);

		Hashtable ht = new Hashtable();
		ht["energy"] = this.energy;
        ht["change"] = -value;
        NotificationCenter.DefaultCenter().PostNotification( NotificationType.OnEnergyChange, ht );
    }

	void Awake()
    {
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        UI = GameObject.Find("Canvas/PanelBattle").transform;

        // Launched cells sit on the Collision layer, so they pass through anything on Default,
        // including cells still resting in their pans.
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Collision"), LayerMask.NameToLayer("Default"));

        // init param
        int gateid = Singleton<BattleManager>.Instance.Gate;
        CfgGate cfgGate = CfgManager.GetInstance().Gates[gateid];
        this.totalTime = cfgGate.time;
        // Starting gate 1 at 99 energy means the first food eaten reaches the 100 threshold in
        // OnEatting and starts crazy mode.
        if( gateid == 1 )
        {
            this.energy = 99;
        }

        int[] listPanID = Singleton<BattleManager>.Instance.Pans;
        int panCnt = 0;
        // Two passes compact the ids: the first counts positive entries to size the array, the
        // second copies them in order, so [3, 0, 5] becomes [3, 5].
        for( int i = 0; i < listPanID.Length; ++i )
        {
            if( listPanID[i] > 0 )
            {
                panCnt ++;
            }
        }
        this.pans = new int[panCnt];
        int panIndex = 0;
        for( int i = 0; i < listPanID.Length; ++i )
        {
            if( listPanID[i] > 0 )
            {
                this.pans[panIndex] = listPanID[i];
                panIndex ++;
            }
        }

        listPanID = Singleton<BattleManager>.Instance.Foods;
        int foodCnt = 0;
        for (int i = 0; i < listPanID.Length; ++i)
        {
            if (listPanID[i] > 0)
            {
                foodCnt++;
            }
        }
        this.foods = new int[foodCnt];
        int foodIndex = 0;
        for (int i = 0; i < listPanID.Length; ++i )
        {
            if (listPanID[i] > 0)
            {
                this.foods[foodIndex] = listPanID[i];
                foodIndex++;
            }
        }

        // nums is handed to BattleBalance at the end; slot 1 holds how many foods were brought.
        nums[1] = foodCnt;
        statistics_nums.Add( 0 );

        GameObject prefab = Resources.Load("Prefabs/Food") as GameObject;
        ObjectPool.CreatePool("Prefabs/Food", prefab, 10);

        // Counter runs right away and then every second, so a 60-second gate shows 59 after the
        // first tick.
        InvokeRepeating("Counter", 0, 1);

		NotificationCenter.DefaultCenter().AddListener( NotificationType.OnAddProp, OnAddProp );
        NotificationCenter.DefaultCenter().AddListener( NotificationType.OnEatting, OnEatting );
        NotificationCenter.DefaultCenter().AddListener( NotificationType.OnPause, OnPause );
        NotificationCenter.DefaultCenter().AddListener( NotificationType.OnResume, OnResume );
    }

    void Start()
    {
        Vector3[] customerPos = new Vector3[] { 
			new Vector3(-3.8f, 5, 0), 
			new Vector3(0, 5, 0),
            new Vector3(3.8f, 5, 0),
        };
        // Customers 0 to 2 are the standing ones; ids 3 and 4 are used only during crazy mode.
        for (int i = 0; i < customerPos.Length; i++)
        {
            AddCustomer(i, customerPos[i]);
        }

        Vector3[] spawnerPos = new Vector3[] { 
            new Vector3(-3.5f, -5, 0), 
            new Vector3(0, -5, 0),
            new Vector3(3.5f, -5, 0)
        };
        // One pan per chosen pan id, placed by index; the first is selected through OnBtnPan,
        // which reads the id back from the GameObject name that AddSpawner sets.
        for (int i = 0; i < pans.Length; i++)
        {
            Spawner spawner = AddSpawner(i, pans[i], spawnerPos[i]);
            if (i == 0)
            {
                OnBtnPan(spawner.gameObject);
            }
        }
        
        // A tutorial at the new-pan or boss step moves on to its next step once the board is
        // built.
        if( Singleton<TutorialManager>.Instance.GetCurrentTutorialID() == ETutorialStep.ETutorialStep_GuideNewPan )
        {
            Singleton<TutorialManager>.Instance.TutorialInit(ETutorialStep.ETutorialStep_GuideNewPanSelect);
        }
        else if( Singleton<TutorialManager>.Instance.GetCurrentTutorialID() == ETutorialStep.ETutorialStep_GuideEnterBoss )
        {
            Singleton<TutorialManager>.Instance.TutorialInit(ETutorialStep.ETutorialStep_GuideShowBoss);
        }
    }

	/// <summary>
	/// Removes the same four listeners Awake added, so no handler runs on a destroyed board.
	/// </summary>
	void OnDestroy()
    {
        NotificationCenter.DefaultCenter().RemoveListener( NotificationType.OnAddProp, OnAddProp );
        NotificationCenter.DefaultCenter().RemoveListener( NotificationType.OnEatting, OnEatting );
        NotificationCenter.DefaultCenter().RemoveListener( NotificationType.OnPause, OnPause );
        NotificationCenter.DefaultCenter().RemoveListener( NotificationType.OnResume, OnResume );
    }

    /// <summary>
    /// In the other mode the clock does not run, so a crazy period adds to the round's length.
    /// </summary>
    void Counter()
    {
        // MODE_NORMAL
        if( this.mode == BoardMode.MODE_NORMAL )
        {
            totalTime--;
            if (totalTime <= 0)
            {
                // CancelInvoke stops this repeating call, so Balance runs once; the 0 time is
                // still posted below.
                CancelInvoke();
                Balance();
            }

			Hashtable ht = new Hashtable();
			ht[ "time" ] = totalTime;
            NotificationCenter.DefaultCenter().PostNotification( NotificationType.OnCounter, ht );
        }
    }

    void SwitchMode()
    {
        // Toggles between the enum values 0 and 1 by their integer value.
        mode = (BoardMode)(((int)mode + 1) % 2);

        Debug.LogFormat("OnSwitchMode {0}", this.mode);
        NotificationCenter.DefaultCenter().PostNotification(NotificationType.OnSwitchMode, mode);
    }

    /// <summary>
    /// True when any UI element lies under the current mouse position.
    /// </summary>
    bool CheckUIRaycast()
    {
        UnityEngine.EventSystems.PointerEventData pointerEventData = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        pointerEventData.pressPosition = Input.mousePosition;
        pointerEventData.position = Input.mousePosition;
        List<UnityEngine.EventSystems.RaycastResult> rayResult = new List<UnityEngine.EventSystems.RaycastResult>();
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(pointerEventData, rayResult);
        return rayResult.Count > 0;
    }

    void Update()
    {
        // del out-screen cells
        for (int i = listCells.Count - 1; i >= 0 ; --i)
        {
            var cell = listCells[i];
            if (cell.transform.position.y > 10)
            {
                cell.Remove();
                listCells.RemoveAt(i);
            }
        }

        if (mode == BoardMode.MODE_NORMAL)
        {
            CheckInput();

            Physics2D.gravity = Vector2.zero;
        }
        else
        {
            // Crazy mode tilts the food sideways: device x acceleration scaled by 60 becomes
            // horizontal gravity.
            Physics2D.gravity = new Vector3(Input.acceleration.x, 0, 0) * 60.0f + new Vector3(0, 0, 0);
        }

        // A mouse spawns every 20 seconds of scaled time, so a pause (time scale 0) holds the
        // timer.
        timer += Time.deltaTime;
        if (timer > 20f)
        {
            timer = 0;
            this.AddMouse(new Vector3(Random.Range(-5f, 5f), Random.Range(-2f, 3f), 0));
        }
    }

    void CheckInput()
    {
        // A swipe is tracked per finger from Began to Ended or Canceled; only a move of more than
        // 1 pixel whose direction points upward fires a launch from the start point.
        if( Input.touchCount > 0 )
        {
            for( int i = 0; i < Input.touchCount; ++ i )
            {
                Touch touch = Input.GetTouch( i );
                if( touch.phase == TouchPhase.Began )
                {
                    int fingerId = touch.fingerId;
                    if( this.touchBeginPosMap.ContainsKey( fingerId ) )
                    {
                        this.touchBeginPosMap[fingerId] = touch.position;
                    }
                    else
                    {
                        this.touchBeginPosMap.Add( fingerId, touch.position );
                    }
                }
                else if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
                {
                    int fingerId = touch.fingerId;
                    if( this.touchBeginPosMap.ContainsKey( fingerId ) )
                    {
                        Vector2 beginPos = this.touchBeginPosMap[fingerId];
                        Vector2 dir = touch.position - beginPos;
                        if( dir.sqrMagnitude > 1 )
                        {
                            if( dir.normalized.y > 0 )
                    		 {
                    			this.RayCast(beginPos, dir.normalized);
                    		}
                        }
                        this.touchBeginPosMap.Remove( fingerId );
                    }
                }
            }
        }
    }

    void RayCast(Vector3 pos, Vector2 dir)
    {
        // A zero-direction raycast only tests the single point under the swipe start, so the swipe
        // must begin on a pan's collider.
        Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(pos);
        RaycastHit2D hit = Physics2D.Raycast(mouseWorldPosition, Vector2.zero);
        if( hit.collider != null )
        {
            Spawner pan = hit.collider.GetComponent<Spawner>();
            if (pan)
            {
                var cell = pan.curCell;
                // Only a cell still at rest in its pan is launched, with bounce, at 20 times the
                // unit swipe direction, and the pan is then emptied.
                if (cell && !cell.isMove())
                {
                    Debug.Log("hit cell");
                    cell.Move(dir * 20, true);
                    pan.Empty();
                }
            }
        }
    }

    Customer AddCustomer(int id, Vector3 pos)
    {
        var prefab = Resources.Load("Prefabs/Customer") as GameObject;
        var go = GameObject.Instantiate(prefab);
        go.transform.SetParent(transform);
        go.transform.position = pos;
        Customer customer = go.GetComponent<Customer>();
        customer.TemplateID = id;
        customer.board = this;
        // Dictionary.Add throws on a duplicate id, so ids 3 and 4 must be removed before crazy
        // mode can add them again.
        customers.Add(id, customer);

		// cd bar
        go = Instantiate(Resources.Load("Prefabs/BarCustomer")) as GameObject;
        RectTransform trans = go.transform as RectTransform;
        trans.SetParent(this.UI);
        trans.localScale = Vector3.one;
		Vector3 screenpos = Camera.main.WorldToScreenPoint( customer.transform.position + new Vector3(0, -1.0f, 0) );
        Vector2 localpos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(trans, screenpos, Camera.main, out localpos))
        {
            trans.localPosition = localpos;
        }
		customer.cdbar = go;
        go.SetActive(false);

        return customer;
    }

    /// <summary>
    /// Destroys both the customer and its UI bar; an unknown id does nothing.
    /// </summary>
    void RemoveCustomer(int id)
    {
        if (customers.ContainsKey(id))
        {
            var customer = customers[id];

            GameObject.Destroy(customer.cdbar);
            GameObject.Destroy(customer.gameObject);

            customers.Remove(id);
        }
    }

    Spawner AddSpawner(int id, int tid, Vector3 pos)
    {
        var prefab = Resources.Load("Prefabs/Pan") as GameObject;
        var go = GameObject.Instantiate(prefab);
        // The name carries the spawner id that OnBtnPan parses back.
        go.name = id.ToString();
        go.transform.SetParent(transform);
        go.transform.position = pos;
        Spawner spawner = go.GetComponent<Spawner>();
        spawner.SetTemplateID(tid);
        spawner.board = this;
        spawners.Add(id, spawner);

		// cd bar
		go = Instantiate( Resources.Load( "Prefabs/BarPan" ) ) as GameObject;
		RectTransform trans = go.transform as RectTransform;
		trans.SetParent( this.UI );
		trans.localScale = Vector3.one;
		Vector3 screenpos = Camera.main.WorldToScreenPoint( spawner.transform.position + new Vector3(0, -1.0f, 0) );
		Vector2 localpos;
		if( RectTransformUtility.ScreenPointToLocalPointInRectangle( trans, screenpos, Camera.main, out localpos ) )
		{
			trans.localPosition = localpos;
		}
		spawner.cdbar = go;
        go.SetActive( false );

		// drop container bar
		go = Instantiate( Resources.Load( "Prefabs/DropContainer" ) ) as GameObject;
        go.name = id.ToString();
		trans = go.transform as RectTransform;
		trans.SetParent( this.UI );
		trans.localScale = Vector3.one;
		screenpos = Camera.main.WorldToScreenPoint( spawner.transform.position + new Vector3(0, 0, 0) );
		if( RectTransformUtility.ScreenPointToLocalPointInRectangle( trans, screenpos, Camera.main, out localpos ) )
		{
			trans.localPosition = localpos;
		}
        spawner.dropcontainer = go;

        go.GetComponent<Button>().onClick.AddListener(()=>{
            OnBtnPan(go);
        });

        return spawner;
    }

    Mouse AddMouse(Vector3 pos)
    {
        var prefab = Resources.Load("Prefabs/Character/Mouse") as GameObject;
        var go = GameObject.Instantiate(prefab);
        go.transform.SetParent(transform);
        go.transform.position = pos;
        Mouse mouse = go.GetComponent<Mouse>();
        mouse.board = this;
        mouses.Add(mouse);
        return mouse;
    }

    /// <summary>
    /// Only drops the board's reference; the mouse object itself is left alone.
    /// </summary>
    public void RemoveMouse(Mouse mouse)
    {
        if( mouses.Contains(mouse) )
        {
            mouses.Remove(mouse);
        }
    }

    /// <summary>
    /// Takes a pooled Food object, sets its sprite from the food template's icon, and tracks it in
    /// listCells so Update can recycle it once it leaves the screen.
    /// </summary>
    public Cell AddCell(int id, Vector3 pos, int parentid)
    {
        var template = CfgManager.GetInstance().Foods[id];

        var go = ObjectPool.Spawn("Prefabs/Food", transform, pos);
        var spriteRender = go.GetComponent<SpriteRenderer>();
        spriteRender.sprite = Singleton<ResourceManager>.Instance.LoadSprite( template.icon );

        Cell cell = go.GetComponent<Cell>();
        cell.TemplateID = id;
        cell.ParentID = parentid;
        listCells.Add(cell);
        cell.board = this;
        return cell;
    }

    public void RemoveCell(Cell cell)
    {
        cell.Remove();
        listCells.Remove( cell );
    }

    void OnBtnPan(GameObject sender)
    {
        Debug.LogFormat("OnBtnPan {0}", sender.name);
        // During the pan-select tutorial only pan "1" is accepted; it resumes play and advances
        // the tutorial, while any other pan is ignored.
        if (Singleton<TutorialManager>.Instance.GetCurrentTutorialID() == ETutorialStep.ETutorialStep_GuideNewPanSelect)
        {
            if (sender.name.Equals ("1")) 
            {
                NotificationCenter.DefaultCenter().PostNotification( NotificationType.OnResume );
                Singleton<TutorialManager>.Instance.TutorialInit(ETutorialStep.ETutorialStep_GuideEnterRound);
            }
            else 
            {
                return;
            }
        }
        int targetid = int.Parse( sender.name );
        // Selecting the pan that is already selected changes nothing; otherwise the old pan is
        // deselected before the new one is marked.
        if( this.curPanId != targetid )
        {
            if( this.curPanId >= 0 )
            {
                spawners[curPanId].SetSelected(false);
            }
            this.curPanId = targetid;
            spawners[curPanId].SetSelected(true);
        }
    }

	/// <summary>
	/// Ends the round: clears the mice, stores the score in nums[0], sends score and nums to
	/// BattleManager, and logs the per-period eat counts, for example "12 7 ".
	/// </summary>
	void Balance()
	{
        Debug.LogFormat("Balance {0}", score);

        bGameOver = true;

        for (int i = 0; i < mouses.Count; ++ i )
        {
            mouses[i].Clear();
        }
        mouses.Clear();

        nums[0] = score;

        Singleton<BattleManager>.Instance.BattleBalance(score, nums);

        string test = string.Empty;
        for( int i = 0; i < statistics_nums.Count; ++ i )
        {
            test += string.Format( "{0} ", statistics_nums[i] );
        }
        LogManager.HandleLog( test );
    }

	void OnAddProp( Notification notification )
	{
        // The prop goes to whichever pan is selected at the time.
        int tid = (int)notification.data;

        var spawner = spawners[curPanId];
        spawner.AddProp(tid);
	}

	void OnEatting( Notification notification )
	{
		Hashtable ht = (Hashtable)notification.data;
        int tid = (int)ht[ "tid" ];
		Vector3 pos = (Vector3)ht["pos"];

        var template = CfgManager.GetInstance().Foods[tid];
        score += template.score;
		ht = new Hashtable();
		ht["score"] = score;
        NotificationCenter.DefaultCenter().PostNotification( NotificationType.OnScoreChange, ht );

		// Same food twice in a row lowers the gain by 1 down to 5, a different food raises it by
		// 1.5 up to 8; from the starting 4, a new food gives 5.5, and repeating it gives 4.5,
		// raised to 5.
		if( mode == BoardMode.MODE_NORMAL )
		{
            if( lastEattingFood == tid )
            {
            	energy_food = Mathf.Max(5, energy_food - 1);
    		}
            else
            {
                energy_food = Mathf.Min(8, energy_food + 1.5f );
            }
            lastEattingFood = tid;

            energy += energy_food;
			ht = new Hashtable();
			ht[ "energy" ] = (int)energy_food;
			ht[ "pos" ] = pos;
			NotificationCenter.DefaultCenter().PostNotification( NotificationType.OnEnergyFly, ht );

            // Crazy mode only starts with more than 3 seconds left; energy restarts at 0 either
            // way.
            if( energy >= 100f && totalTime > 3 )
            {
            	energy = 0;
            	StartCoroutine( _switchCrazy( 10 ) );
            }

			ht = new Hashtable();
			ht[ "energy" ] = energy;
			ht[ "change" ] = energy_food;
            NotificationCenter.DefaultCenter().PostNotification( NotificationType.OnEnergyChange, ht );

            statistics_nums[0] ++;
        }
        else
        {
            // Outside normal mode, eats count toward the latest crazy period's slot.
            statistics_nums[statistics_nums.Count - 1] ++;
        }
	}

    IEnumerator _switchCrazy(float time)
    {
        // nums[5] counts crazy periods.
        nums[5] ++;
        SwitchMode();

        statistics_nums.Add(0);

        // Every cell still resting in a pan is launched straight up at 10 without bounce.
        for (int i = 0; i < listCells.Count; ++i)
        {
            if (!listCells[i].isMove())
            {
                listCells[i].Move(Vector2.up * 10f, false);
            }
        }

        for( int i = 0; i < mouses.Count; ++ i )
        {
            mouses[i].Clear();
        }
        mouses.Clear();

        AddCustomer(3, new Vector3( -1.9f, 1f, 0f ));
        AddCustomer(4, new Vector3( 1.9f, 1f, -0f ));

        // WaitForSeconds uses scaled time, so a pause lengthens the crazy period.
        yield return new WaitForSeconds(time);
        this.SwitchMode();
        RemoveCustomer(3);
        RemoveCustomer(4);
    }

    void OnPause( Notification notification )
    {
        bGamePause = true;
        // A time scale of 0 freezes physics, Update's mouse timer and the crazy-period wait;
        // InvokeRepeating's Counter also follows scaled time.
        Time.timeScale = 0;
    }

    void OnResume( Notification notification )
    {
        bGamePause = false;
        Time.timeScale = 1;
    }
}
