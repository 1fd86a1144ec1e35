/*
 * Builds a layered, tiled background for a level-select screen and moves the layers at different
 * rates as the level list scrolls. On the first Update it sizes five content layers to match the
 * level button parent and fills each layer with clones of a template image. It also hooks
 * listeners to the recipes scroll rect, which reposition each layer from the button parent's x.
 * The second layer also drifts left every frame and snaps back once it has travelled its full
 * width.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MyScrollView : MonoBehaviour
{
    public float Speed = 1;

    public UIChangeLevel uiChangeLevel;

    public Transform trancontent1;
    public Transform trancontent2;
    public Transform trancontent3;
    public Transform trancontent4;
    public Transform trancontent5;

    public Transform tranHouse;
    public Transform tranCloud;
    public Transform tranMountain;
    public Transform tranHouseBottm;
    public Transform tranBg;

    /// <summary>
    /// Static, so it is shared by every instance: once any instance initialises, the others skip
    /// InitBgImg until something sets it back to false.
    /// </summary>
    public static bool initBg;
    /// <summary>
    /// Set only when InitBg2 tiles trancontent2; it enables the per-frame leftward drift of that
    /// layer.
    /// </summary>
    private bool booIsMove;
    private bool booIsChange;

    void Update()
    {

        if (initBg == false)
        {
            InitBgImg();
        }

        if (booIsMove)
        {
            trancontent2.Translate(Vector3.left * Time.deltaTime * Speed);

            // True once the layer has moved left by at least its own width, e.g. width 1920 and x
            // below -1920.
            if ((trancontent2 as RectTransform).anchoredPosition3D.x < -(trancontent2 as RectTransform).sizeDelta.x)
            {
                booIsChange = true;
            }
        }

        if (booIsChange)
        {
            // Snaps the drifting layer back to the same x its scroll listener would give it.
            MoveBg(trancontent2, 0.4f);
            booIsChange = false;
        }
    }

    private void MoveBg(Transform tran, float speed)
    {
        // Parallax: layer x is the button parent's x times the factor, so with the parent at -500
        // a factor of 0.4 puts the layer at -200 and 0.2 at -100.
        tran.localPosition = new Vector3((uiChangeLevel.tranlevelBtnPrent as RectTransform).localPosition.x * speed, tran.localPosition.y, tran.localPosition.z);
    }

    public void InitBgImg()
    {
        // Set before the work, so Update does not call this again on later frames.
        initBg = true;

        InitImgPosAndScl(trancontent1);
        InitImgPosAndScl(trancontent2);
        InitImgPosAndScl(trancontent3);
        InitImgPosAndScl(trancontent4);
        InitImgPosAndScl(trancontent5);

        InitBg2(trancontent1, tranHouse);
        InitBg2(trancontent2, tranCloud);
        InitBg2(trancontent3, tranMountain);
        InitBgMask(trancontent4, tranHouseBottm);
        InitBg3(trancontent5, tranBg);

        // Each call to InitBgImg registers another five listeners; they do not replace earlier
        // ones.
        uiChangeLevel.warpRecipes.scrollRect.onValueChanged.AddListener((v) =>
        {
            MoveBg(trancontent1, 1);
        });
        uiChangeLevel.warpRecipes.scrollRect.onValueChanged.AddListener((v) =>
        {
            MoveBg(trancontent2, 0.4f);
        });
        uiChangeLevel.warpRecipes.scrollRect.onValueChanged.AddListener((v) =>
        {
            MoveBg(trancontent3, 0.2f);
        });
        uiChangeLevel.warpRecipes.scrollRect.onValueChanged.AddListener((v) =>
        {
            MoveBg(trancontent4, 1);
        });
        uiChangeLevel.warpRecipes.scrollRect.onValueChanged.AddListener((v) =>
        {
            MoveBg(trancontent5, 1);
        });
    }

    /// <summary> 初始化Img尺寸和位置 </summary>
    private void InitImgPosAndScl(Transform tran)
    {
        (tran as RectTransform).sizeDelta = new Vector2((uiChangeLevel.tranlevelBtnPrent as RectTransform).sizeDelta.x, (trancontent1 as RectTransform).sizeDelta.y);
        (tran as RectTransform).localPosition = new Vector3((uiChangeLevel.tranlevelBtnPrent as RectTransform).localPosition.x, (tran as RectTransform).localPosition.y, (tran as RectTransform).localPosition.z);
    }

    /// <summary> 初始化背景2 </summary>
    private void InitBg2(Transform Parent, Transform tran)
    {
        // Starts at 1 to keep child 0. Destroy is deferred to the end of the frame, so childCount
        // stays fixed during this loop.
        for (int i = 1; i < Parent.childCount; i++)
        {
            if (Parent.GetChild(i) != null)
            {
                Destroy(Parent.GetChild(i).gameObject);
            }
        }

        // Makes floor(parentWidth / tileWidth) + 2 copies, e.g. parent 1920 and tile 800 gives 2 +
        // 2 = 4 copies spanning 3200.
        for (int i = 0; i <= (int)((Parent as RectTransform).sizeDelta.x / (tran as RectTransform).sizeDelta.x) + 1; i++)
        {
            Transform copytran = Instantiate(tran);
            copytran.SetParent(Parent);
            // SetParent keeps the world transform by default, so the local scale is reset here.
            copytran.localScale = Vector3.one;

            // Lays copies edge to edge from x = 0 and keeps the template's y and z.
            copytran.localPosition = new Vector3((copytran as RectTransform).sizeDelta.x * i, tran.localPosition.y, tran.localPosition.z);
            copytran.gameObject.SetActive(true);
        }

        if (Parent == trancontent2)
        {
            booIsMove = true;
        }
    }

    /// <summary> 初始化背景3 </summary>
    private void InitBg3(Transform Parent, Transform tran)
    {
        for (int i = 1; i < Parent.childCount; i++)
        {
            if (Parent.GetChild(i) != null)
            {
                Destroy(Parent.GetChild(i).gameObject);
            }
        }

        // Same tiling count as InitBg2; in addition, each copy and the parent get a height delta
        // of 0, and the parent is moved to its anchor point.
        for (int i = 0; i <= (int)((Parent as RectTransform).sizeDelta.x / (tran as RectTransform).sizeDelta.x) + 1; i++)
        {
            Transform copytran = Instantiate(tran);
            copytran.SetParent(Parent);
            copytran.localScale = Vector3.one;

            copytran.localPosition = new Vector3((copytran as RectTransform).sizeDelta.x * i, tran.localPosition.y, tran.localPosition.z);
            (copytran as RectTransform).sizeDelta = new Vector2((copytran as RectTransform).sizeDelta.x, 0);
            copytran.gameObject.SetActive(true);
        }
        (Parent as RectTransform).sizeDelta = new Vector2((Parent as RectTransform).sizeDelta.x, 0);
        (Parent as RectTransform).anchoredPosition3D = Vector3.zero;
    }

    /// <summary> 初始化背景Mask </summary>
    private void InitBgMask(Transform Parent, Transform tran)
    {
        for (int i = 1; i < Parent.childCount; i++)
        {
            if (Parent.GetChild(i) != null)
            {
                Destroy(Parent.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i <= (int)((Parent as RectTransform).sizeDelta.x / (tran as RectTransform).sizeDelta.x) + 1; i++)
        {
            Transform copytran = Instantiate(tran);
            copytran.SetParent(Parent);
            copytran.localScale = Vector3.one;

            // Steps each copy by width - 1000, e.g. a 1200-wide tile puts copies at 0, 200, 400.
            copytran.localPosition = new Vector3((copytran as RectTransform).sizeDelta.x * i - 1000 * i, tran.localPosition.y, tran.localPosition.z);
            copytran.gameObject.SetActive(true);
        }
    }
}
