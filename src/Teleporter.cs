/*
 * Moves any object tagged Player that enters this trigger to Target, playing the Teleport sound
 * and lowering a CameraEffect's pixelate scale if one exists.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour
{
    public Transform Target;


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            DoTeleport(other.transform);
        }
    }

    private void DoTeleport(Transform player)
    {
        CameraEffect FuzzyOverlay = FindObjectOfType<CameraEffect>();

        if(FuzzyOverlay != null)
            FuzzyOverlay.Pixelate.scale = Mathf.Clamp(FuzzyOverlay.Pixelate.scale - 150, 10, FuzzyOverlay.Pixelate.scale);

        GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Teleport);

        player.position = Target.position;
    }
}
