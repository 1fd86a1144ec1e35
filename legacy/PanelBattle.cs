/*
 * Lays out UI for a battle screen: a mesh effect that stacks Text glyphs into vertical columns,
 * two timers that drive Image fill amounts, a looping spin, and the battle panel itself.
 * PanelBattle finds its child widgets by name in Awake, builds up to six prop buttons from the
 * foods in BattleManager, and subscribes handlers to NotificationCenter events; OnDestroy removes
 * all five subscriptions. The handlers update the score, energy bar, timer and mode display. Icon
 * clicks post OnAddProp with the prop id kept in the button's GameObject name. Energy gains spawn
 * pooled "Power" widgets that tween to the energy icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// Rebuilds the quads of the Text on the same object so characters run top to bottom in columns,
/// with each new column placed further left.
/// </summary>
public class TextVertical : BaseMeshEffect
{
    /// <summary>
    /// Extra gap in local units between columns, added on top of the font size.
    /// </summary>
    public float lineSpacing = 1.0f;

    public TextVertical()
    {
    }

    /// <summary>
    /// Treats the vertex stream as six vertices per character. It assumes quad i belongs to
    /// character i of t.text, newlines included. Each glyph is recentred on a cursor (x, y) that
    /// starts at the top of the rightmost column and moves down one font size per glyph.
    /// </summary>
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);

        Text t = GetComponent<Text>();
        RectTransform rt = GetComponent<RectTransform>();

        string s = t.text;
        float width = rt.sizeDelta.x;
        float height = rt.sizeDelta.y;

        float fontsize = t.fontSize;

        // Coordinates are relative to the rect centre, so y starts at the top edge. Example: width
        // 200 and fontSize 40 give x = 80, which keeps the first column half a font size inside
        // the right edge.
        float x = width / 2 - fontsize / 2;
        float y = height / 2;

        TextAnchor anchor = t.alignment;
        bool isMiddleAnchor = false;
        bool isMiddleCenterAnchor = false;

        if (anchor == TextAnchor.MiddleCenter || anchor == TextAnchor.MiddleLeft || anchor == TextAnchor.MiddleRight)
        {
            isMiddleAnchor = true;
        }

        if (anchor == TextAnchor.MiddleCenter)
        {
            isMiddleCenterAnchor = true;
        }

        // GetUIVertexStream yields two triangles per character, so end is the number of character
        // quads.
        int end = verts.Count / 6;
        int lastPosition = 0;

        for (int i = 0; i < end; i++)
        {

            // The glyph's bounding box is taken so that its centre can be subtracted later,
            // placing the glyph by its centre whatever its original position.
            float minX = float.MaxValue;
            float maxX = float.MinValue;
            float minY = float.MaxValue;
            float maxY = float.MinValue;

            for (int n = 0; n < 6; n++)
            {
                UIVertex v = verts[i * 6 + n];

                if (v.position.x < minX)
                {
                    minX = v.position.x;
                }

                if (v.position.x > maxX)
                {
                    maxX = v.position.x;
                }

                if (v.position.y < minY)
                {
                    minY = v.position.y;
                }
                if (v.position.y > maxY)
                {
                    maxY = v.position.y;
                }
            }

            float centerX = (minX + maxX) / 2;
            float centerY = (minY + maxY) / 2;

            float glyphHeight = maxY - minY;

            // A newline closes the current column. Under MiddleCenter the finished column is first
            // centred vertically; then y resets to the top and x steps left by fontSize +
            // lineSpacing.
            if (s.Substring(i, 1) == "\n")
            {
                if (isMiddleCenterAnchor)
                {
                    ModifyCenter(verts, lastPosition, i, y, height);
                }

                lastPosition = i;
                y = height / 2;
                x -= fontsize + lineSpacing;
            }
            else
            {
                // Zero-height quads, such as spaces, are left untouched and take no vertical
                // space.
                if (glyphHeight <= 0)
                {
                    continue;
                }

                // Wraps when a full glyph would pass the bottom edge. Example: height 200 and
                // fontSize 40 let five glyphs fit, since after five y = -100 and -100 - 40 < -100.
                if (y - fontsize < -height / 2)
                {
                    if (isMiddleCenterAnchor)
                    {
                        ModifyCenter(verts, lastPosition, i, y, height);
                    }

                    lastPosition = i;
                    y = height / 2;
                    x -= fontsize + lineSpacing;
                }

                // Halving the step before and after placement puts each glyph's centre half a font
                // size below the previous slot.
                y -= fontsize / 2;

                for (int n = 0; n < 6; n++)
                {
                    int index = i * 6 + n;
                    UIVertex value = verts[index];
                    value.position.x -= centerX;
                    value.position.y -= centerY;
                    value.position.x += x;
                    value.position.y += y;
                    verts[index] = value;
                }

                y -= fontsize / 2;
            }
        }

        // The last column has no closing newline, so it is centred here with end as its upper
        // bound.
        if (isMiddleCenterAnchor)
        {
            ModifyCenter(verts, lastPosition, end, y, height);
        }

        if (isMiddleAnchor)
        {
            // Applies to every Middle* alignment. x has moved left once per column, so this offset
            // makes the first and last columns symmetric about the centre. Example: width 200,
            // fontSize 40, lineSpacing 1 and two columns give x = 39 and offset 59.5, which puts
            // the columns at 20.5 and -20.5.
            float offset = (x + width / 2 - fontsize / 2) / 2;

            for (int i = 0; i < end; i++)
            {
                for (int n = 0; n < 6; n++)
                {
                    int index = i * 6 + n;
                    UIVertex vertex = verts[index];
                    vertex.position.x -= offset;
                    verts[index] = vertex;
                }
            }
        }

        // Replaces the mesh with the edited stream, which is read back as triangles with six
        // vertices per glyph.
        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
    }
    /// <summary>
    /// Moves glyphs [startidx, endidx) down by half the unused space below the column, where y is
    /// the cursor after the last glyph. Example: height 200 and three 40-unit glyphs leave y = -20,
    /// so the offset is 40 and the column ends up spanning 60 to -60.
    /// </summary>
    private void ModifyCenter(List<UIVertex> verts, int startidx, int endidx, float y, float height)
    {
        float offset = (y + height / 2) / 2;
        for (int i = startidx; i < endidx; i++)
        {
            for (int n = 0; n < 6; n++)
            {
                int index = i * 6 + n;
                UIVertex vertex = verts[index];
                vertex.position.y -= offset;
                verts[index] = vertex;
            }
        }
    }
}

/// <summary>
/// Drains imgMask.fillAmount from 1 to 0 over the time passed to SetColdDown.
/// </summary>
public class ColdDownBehaviour : MonoBehaviour
{
    public Image img;
    public Image imgMask;

    float totalTime;
    float timer;

    private void Awake()
    {
    }
    /// <summary>
    /// A time of zero or less leaves Update idle, so the mask does not change.
    /// </summary>
    public void SetColdDown(float time)
    {
        totalTime = time;
        timer = time;
    }

    /// <summary>
    /// Stops the countdown and hides the mask at once.
    /// </summary>
    public void ClearColdDown()
    {
        timer = 0;
        imgMask.fillAmount = 0;
    }

    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            // The clamp makes the final frame show exactly 0 fill.
            if (timer < 0)
                timer = 0;
            imgMask.fillAmount =timer/ totalTime;
        }
    }
}

/// <summary>
/// Fills img upward or downward over totalTime, depending on mode.
/// </summary>
public class CountDownBehaviour : MonoBehaviour
{
    public Image img;
    public CountDownMode mode;

    float totalTime;
    float timer;

    private void Awake()
    {
    }
    /// <summary>
    /// Resetting timer to 0 restarts Update's run, which continues until timer reaches totalTime.
    /// </summary>
    public void SetTime(float time)
    {
        totalTime = time;
        timer = 0;
    }

    /// <summary>
    /// Sets the end-state fill for the mode but leaves timer alone, so a running count overwrites
    /// it on the next frame.
    /// </summary>
    public void Clear()
    {
        if(mode == CountDownMode.up)
            img.fillAmount = 1;
        else
            img.fillAmount = 0;
    }

    void Update()
    {
        if (timer < totalTime)
        {
            timer += Time.deltaTime;
            if(mode == CountDownMode.up)
                img.fillAmount = timer / totalTime;
            else
                img.fillAmount = (totalTime - timer) / totalTime;
        }
    }
}

/// <summary>
/// Spins the object one full turn about z every 3 seconds, forever.
/// </summary>
public class ObjectRotateLoop : MonoBehaviour
{
    public ObjectRotateLoop()
    {
    }
    private void Awake()
    {
        // FastBeyond360 makes a 360 target a full turn rather than no motion, and SetLoops(-1)
        // repeats it without end.
        transform.DORotate(new Vector3(0,0,360),3,RotateMode.FastBeyond360).SetLoops(-1);
    }
}

public class PanelBattle : MonoBehaviour
{
    Text text_timer;
    Text text_score;
    Text text_energy;
    Image bar_crazy;
    Transform tf_icon;

    GameObject obj_countdown;
    GameObject obj_furyPanel;

    /// <summary>
    /// Counts prop-icon clicks for the tutorial check in OnBtnIcon.
    /// </summary>
    int tutorialIndex;

    /// <summary>
    /// Visible prop buttons, in the same order as iconID.
    /// </summary>
    List<GameObject> icons = new List<GameObject>();

    private void Awake()
    {
        Transform image = transform.Find("Image Top");
        text_timer = image.Find("timer").GetComponent<Text>();
        text_score = image.Find("score").GetComponent<Text>();
        text_score.text = "0";

        bar_crazy = image.Find("bar").GetComponent<Image>();
        bar_crazy.fillAmount = 0;
        obj_countdown = transform.Find("PanelCountDown").gameObject;
        obj_furyPanel = transform.Find("PanelFury").gameObject;
        tf_icon = image.Find("icon");
        text_energy = image.Find("energy").GetComponent<Text>();
        text_energy.gameObject.SetActive(false);

        // Collects distinct prop ids from the chosen foods in first-seen order, skipping food
        // entries of zero.
        List<int> iconID = new List<int>();
        int[] foods = BattleManager.Instance.Foods;
        for (int i = 0; i < foods.Length; ++i)
        {
            if (foods[i] > 0)
            {
                CfgFood cfg = CfgManager.GetInstance().Foods[foods[i]];
                for (int j = 0; j < cfg.props.Length; ++j)
                {
                    if (!iconID.Contains(cfg.props[j]))
                    {
                        iconID.Add(cfg.props[j]);
                    }
                }
            }
        }

        // Slots Image0 to Image5 take the first six ids; any further ids are ignored and unused
        // slots are hidden. The slot's name becomes the id so that OnBtnIcon can parse it back. tf
        // is declared inside the loop, so each listener captures its own slot.
        for (int i = 0; i < 6; ++i)
        {
            Transform tf = transform.Find(string.Format("Image{0}",i));
            if (i <= iconID.Count - 1)
            {
                int id = iconID[i];
                tf.name = id.ToString();
                CfgProp prop = CfgManager.GetInstance().Props[id];
                Image img = tf.GetComponent<Image>();
                img.sprite = ResourceManager.Instance.LoadSprite(prop.icon);
                Button btn = tf.GetComponent<Button>();
                btn.onClick.AddListener(() => { OnBtnIcon(tf.gameObject); });
                icons.Add(tf.gameObject);
            }
            else
            {
                tf.gameObject.SetActive(false);
            }
        }

        // 道具居中显示
        if(iconID.Count != 6)
        {
            float y = icons[0].transform.localPosition.y;
            float start = 0;
            float width = 200;
            // Spaces icons 200 apart, centred in a 1080-wide row whose left edge is -540. Example:
            // three icons give start = -540 + (1080 - 400) / 2 = -200, so they sit at x = -200, 0
            // and 200.
            start = -540 + (1080 - (iconID.Count - 1) * width) / 2;
            for (int i = 0; i < iconID.Count; ++i)
            {
                icons[i].transform.localPosition = new Vector3(start,y,0);
                start += width;
            }
        }
        else
        {
            // With exactly six icons, the scene positions are kept and the icons are only shrunk
            // to fit.
            for (int i = 0; i < iconID.Count; ++i)
            {
                icons[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
            }
        }


        Button btnPause = transform.Find("Button Pause").GetComponent<Button>();
        btnPause.onClick.AddListener(() => { GUIManager.Instance.ShowWindow("PanelPause"); });

        // Preloads ten Power widgets for OnEnergyFly to spawn.
        GameObject power = (GameObject)ResourceManager.Instance.LoadAsset("UI/Widget/Power");
        ObjectPool.CreatePool("Power", power, 10);

        NotificationCenter.DefaultCenter().AddListener(NotificationType.OnEnergyChange, OnEnergyChange);
        NotificationCenter.DefaultCenter().AddListener(NotificationType.OnScoreChange, OnScoreChange);
        NotificationCenter.DefaultCenter().AddListener(NotificationType.OnSwitchMode, OnSwitchMode);
        NotificationCenter.DefaultCenter().AddListener(NotificationType.OnCounter, OnCounter);
        NotificationCenter.DefaultCenter().AddListener(NotificationType.OnEnergyFly, OnEnergyFly);
    }

    /// <summary>
    /// Besides unsubscribing, this returns the music to MainMenu, undoing Start's switch to InGame.
    /// </summary>
    private void OnDestroy()
    {
        NotificationCenter.DefaultCenter().RemoveListener(NotificationType.OnEnergyChange, OnEnergyChange);
        NotificationCenter.DefaultCenter().RemoveListener(NotificationType.OnScoreChange, OnScoreChange);
        NotificationCenter.DefaultCenter().RemoveListener(NotificationType.OnSwitchMode, OnSwitchMode);
        NotificationCenter.DefaultCenter().RemoveListener(NotificationType.OnCounter, OnCounter);
        BGMusicController.getInstance().changeBGMusic(BGMusicController.MusicType.MainMenu);
        NotificationCenter.DefaultCenter().RemoveListener(NotificationType.OnEnergyFly, OnEnergyFly);
    }

    private void Start()
    {
        BGMusicController.getInstance().changeBGMusic(BGMusicController.MusicType.InGame);
    }

    void OnBtnIcon(GameObject sender)
    {
        Debug.LogFormat("OnBtnIcon {0}",sender.name);
        int id = int.Parse(sender.name);

        // During tutorial 14, the second and later clicks also post OnResume before the prop is
        // added.
        tutorialIndex++;
        if (TutorialManager.Instance.GetCurrentTutorialID() == 14 && tutorialIndex >= 2)
        {
            NotificationCenter.DefaultCenter().PostNotification(NotificationType.OnResume);
        }
        

        NotificationCenter.DefaultCenter().PostNotification(NotificationType.OnAddProp, id);
    }

    private static UnityAction cr;

    public void OnScoreChange(Notification notification)
    {
        Debug.Log("PanelBattle:OnScoreChange");
        Hashtable ht = (Hashtable)notification.data;
        // notification.data must hold a boxed int under "score"; unboxing any other type throws
        // InvalidCastException.
        int score = (int)ht["score"];
        text_score.text = score.ToString();
    }

    public void OnEnergyChange(Notification notification)
    {
        Debug.Log("PanelBattle:OnEnergyChange");
        Hashtable ht = (Hashtable)notification.data;
        // Both values must be boxed floats, or the unboxing cast throws.
        float energy = (float)ht["energy"];
        float change = (float)ht["change"];

        if (change > 0)
        {
            text_energy.text = "+" + change.ToString();
        }
        else
        {
            text_energy.text = change.ToString();
        }
        
        text_energy.gameObject.SetActive(true);

        // Pops the label to 1.5x over 0.1 s, settles it back over 0.2 s, holds 0.5 s, then hides
        // it.
        Sequence seq = DOTween.Sequence();
        Tweener tween = text_energy.transform.DOScale(1.5f,0.1f);
        Tweener tween2 = text_energy.transform.DOScale(1.0f,0.2f);
        seq.Append(tween);
        seq.Append(tween2);
        seq.AppendInterval(0.5f);
        seq.AppendCallback(()=>
        {
            text_energy.gameObject.SetActive(false);
        });
        // Energy is read on a 0–100 scale; for example, 50 gives half fill.
        bar_crazy.fillAmount = energy / 100;
    }

    void OnSwitchMode(Notification notification)
    {
        // Any mode other than NORMAL hides the prop icons and shows the fury panel. NORMAL shows
        // the icons again but leaves the fury panel as it is.
        BoardMode mode = (BoardMode)notification.data;

        if(mode == BoardMode.NORMAL)
        {
            for (int i = 0; i < icons.Count; ++i)
            {
                icons[i].SetActive(true);
            }
        }
        else
        {
            obj_furyPanel.SetActive(true);
            for (int i = 0; i < icons.Count; ++i)
            {
                icons[i].SetActive(false);
            }
        }
    }

    void OnCounter(Notification notification)
    {
        Hashtable ht = (Hashtable)notification.data;
        int time = (int)ht["time"];
        text_timer.text = time.ToString();

        // The countdown panel is shown once three or fewer seconds remain and is not hidden here.
        if(time <= 3 && !obj_countdown.activeSelf)
        {
            obj_countdown.SetActive(true);
        }

        if (time <= 0)
        {
            BGMusicController.getInstance().fadeOutBGMusic(1);
        }
    }

    /// <summary>
    /// Converts the world position to a point local to this panel through the main camera. Because
    /// the loop starts at 1, it spawns num - 1 widgets. Example: num 4 spawns three, starting after
    /// 0.05, 0.10 and 0.15 s.
    /// </summary>
    void OnEnergyFly(Notification notification)
    {
        Hashtable ht = (Hashtable)notification.data;
        int num = (int)ht["energy"];
        Vector3 pos = (Vector3)ht["pos"];
        Vector3 screen = Camera.main.WorldToScreenPoint(pos + new Vector3(0,0,0));
        Vector2 uiPoint;

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, screen, Camera.main, out uiPoint))
        {

        }
        for (int i = 1; i < num; ++i)
        {
            GameObject go = ObjectPool.Spawn("Power", transform);
            Transform tf = go.transform;
            tf.localScale = Vector3.one;
            tf.localPosition = uiPoint;

            Sequence seq = DOTween.Sequence();
            // DOMove works in world space, toward the icon position taken when the tween is
            // created; each widget goes back to the pool when its sequence ends.
            Tweener tweener = tf.DOMove(tf_icon.position, 1, false).SetEase(Ease.OutCubic);
            seq.AppendInterval(i * 0.05f);
            seq.Append(tweener);
            seq.AppendCallback(() => 
            {
                ObjectPool.Recycle(go);
            });
        }
    }
}
