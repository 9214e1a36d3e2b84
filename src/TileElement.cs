using UnityEngine;

public class TileElement : MonoBehaviour {

	public enum TileTypes
	{
		Grass,
		Dirt,
		Path,
		Barrier
	}

	public TileTypes TileType;

	public int X;
	public int Y;

	public bool EnterN = true;
	public bool EnterE = true;
	public bool EnterS = true;
	public bool EnterW = true;

    // This is the size of the collider shafts
	private float fat = 0.3f;
    private float thin = 0.1f;

	void Awake()
	{
		if(!EnterN && !EnterE && !EnterS && !EnterW)
		{
			CreateCollider(new Vector2(fat,fat), new Vector2(0, 0));

			return;
		}
		else
		{
			if(!EnterN)
			{
				CreateCollider(new Vector2(fat, 0.09f), new Vector2(0, thin));
			}

            if(!EnterE)
            {
                CreateCollider(new Vector2(0.09f, fat), new Vector2(thin, 0));
            }

            if (!EnterS)
            {
                CreateCollider(new Vector2(fat, 0.09f), new Vector2(0, -thin));
            }

            if (!EnterW)
            {
                CreateCollider(new Vector2(0.09f, fat), new Vector2(-thin, 0));
            }
        }
	}
	

	// Use this for initialization
	void Start () {
		TileRegistry.Register(this);
	}

	void OnDestroy()
	{
		TileRegistry.UnRegister(this);
	}
	

    // Adds a box collider with the given size and offset that blocks
    // the sides of the tile which cannot be entered.
	private void CreateCollider(Vector2 size, Vector2 offset)
	{
		BoxCollider2D collider = gameObject.AddComponent<BoxCollider2D>();
		collider.size = size;
		collider.offset = offset;
	}
}
