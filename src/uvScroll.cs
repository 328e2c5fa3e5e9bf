/*
 * Scrolls the main texture horizontally on each physics step, but only while the game is in its
 * playing state and not over.
 */
using UnityEngine;

public class uvScroll : MonoBehaviour
{
	private new Renderer renderer;
	private float offset;
	[SerializeField]private float speed = 1;

	private Renderer getRenderer{
		get
		{
			if(!renderer)
			{
				renderer = GetComponent<Renderer>();
			}

			return renderer;
		}
	}
	
	void FixedUpdate()
	{
		offset += (Time.fixedDeltaTime * speed) * (GameManager.instance.state == GameState.GameState ? GameManager.instance.GameOver ? 0 : 1 : 0);

        // Keeps offset within 0..1 so it wraps around instead of growing without bound.
        offset = Mathf.Repeat(offset, 1);

		getRenderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
	}

    private float speedMul = 1;
    public void SetSpeedMul(float speedmMul)
    {
        speedMul = speedmMul;
    }
}
