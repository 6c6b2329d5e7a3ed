/*
 * Tints the player toward targetColor as the player nears this object. Start finds the object
 * tagged Player and registers with its PlayerColorControl, which stops it resetting to the
 * default; disabling or destroying unregisters again. Each frame the XY distance to the player is
 * compared with the sphere collider's world X extent, and a blended color is sent only inside it.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.SphereCollider))]
[AddComponentMenu("SYVEVO/Tilt to Live 2/Weapons/Player Color Trigger")]
public class PlayerColorTrigger : MonoBehaviour
{
    public Color targetColor;

    private PlayerColorControl controller;
    private SphereCollider colorCollider;
    private Color defaultColor;

	void Start () 
    {
        colorCollider = gameObject.collider as SphereCollider;
        controller = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerColorControl>();

        controller.AddColorTrigger(this);
        defaultColor = controller.defaultColor;
	}

    void OnEnable()
    {
        // Start registers the first time; a re-enable registers again here.
        if (controller != null)
            controller.AddColorTrigger(this);
    }

    void OnDestroy()
    {
        if (controller != null)
            controller.RemoveColorTrigger(this);
    }

    void OnDisable()
    {
        if (controller != null)
            controller.RemoveColorTrigger(this);
    }

	void Update () 
    {
        Vector3 myPosition = this.gameObject.transform.position;
        myPosition.z = 0;
        Vector3 playerPosition = controller.gameObject.transform.position;
        playerPosition.z = 0;
        Vector3 diff = playerPosition - myPosition;

        float distance = diff.magnitude;
        float maximumDistance = colorCollider.bounds.extents.x;
        if(distance <= maximumDistance)
        {
            // Extent 4 at distance 1 gives alpha 0.25, a quarter of the way from targetColor to
            // the default; at the edge the default itself is reached.
            float alpha = distance / maximumDistance;

            Color newColor = Color.Lerp(targetColor, defaultColor, alpha);
            controller.SetColor(newColor);
        }
	}
}
