/*
 * A pooled food piece that sits at rest in a pan until Move launches it as a physics body.
 * Enabling it from the pool puts it back at rest, and Board reads isMove to tell resting pieces
 * from launched ones.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(Rigidbody2D))]
public class Cell : MonoBehaviour {

    SpriteRenderer spriteRender;
    Rigidbody2D rigidbody2d;
    CircleCollider2D collider2d;
    int collisionCount;

    public int TemplateID
    {
        get;
        set;
    }

    public Board board
    {
        get;
        set;
    }

    public int ParentID
    {
        get;
        set;
    }

    public int CollisionCount
    {
        get { return collisionCount; }
    }

    /// <summary>
    /// At rest means kinematic; Move is what switches the body to dynamic.
    /// </summary>
    public bool isMove()
    {
        return !rigidbody2d.isKinematic;
    }

	void Awake()
    {
        spriteRender = GetComponent<SpriteRenderer>();
        rigidbody2d = GetComponent<Rigidbody2D>();
        collider2d = GetComponent<CircleCollider2D>();
    }

	/// <summary>
	/// Runs on each spawn from the pool, undoing any earlier Move: kinematic, no collider, Default
	/// layer, zero border hits.
	/// </summary>
	void OnEnable()
    {
        this.rigidbody2d.bodyType = RigidbodyType2D.Kinematic;
        this.collider2d.enabled = false;
        this.gameObject.layer = LayerMask.NameToLayer("Default");
        this.collisionCount = 0;

    }

	public void Selected()
	{
        // Raises the material's "_Bright" property to highlight the piece; Unselected sets it back
        // to 1.0.
        spriteRender.material.SetFloat("_Bright", 1.6f);
	}

	public void Unselected()
	{
        spriteRender.material.SetFloat("_Bright", 1.0f);
	}

    public void Move(Vector2 speed, bool withBounce = false)
    {
        rigidbody2d.bodyType = RigidbodyType2D.Dynamic;
        this.collider2d.enabled = true;
        rigidbody2d.velocity = speed;
        this.gameObject.layer = LayerMask.NameToLayer("Collision");
        if (withBounce)
        {
            // Writing to sharedMaterial changes the bounciness of every collider that shares that
            // physics material, not just this one.
            collider2d.sharedMaterial.bounciness = 1.0f;
        }
        else
        {
            collider2d.sharedMaterial.bounciness = 0;
        }
    }

    /// <summary>
    /// Clear plays the split effect using the sprite's texture before recycling; Remove just
    /// recycles.
    /// </summary>
    public void Clear()
    {
        this.Unselected();
        Singleton<EffectManager>.Instance.PlayEffectSplit(transform.position, spriteRender.sprite.texture);

        ObjectPool.Recycle(this.gameObject);
    }

    public void Remove()
    {
        ObjectPool.Recycle(this.gameObject);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Counts only hits on objects tagged "Border".
        if (collision.collider.tag == "Border")
        {
            Debug.Log ("Cell:OnCollisionEnter2D");
            collisionCount++;
        }
    }
}
