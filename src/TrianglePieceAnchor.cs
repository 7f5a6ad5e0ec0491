/*
 * Snaps its piece into place once the piece comes within 0.45 units. The anchor's renderers hide,
 * the piece moves onto it, and its sound plays once per arrival. When the piece moves away, the
 * renderers show again and the sound is re-armed.
 */
using UnityEngine;

public class TrianglePieceAnchor : MonoBehaviour
{
    public TrianglePiece _piece;
    private bool _readyForSound;

    private void Start()
    {
    }

    private void Update()
    {
        float distance = (_piece.transform.position - transform.position).magnitude;

        if (distance <= 0.45f)
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                r.enabled = false;
            }

            if (_readyForSound)
            {
                audio.Play();
                _readyForSound = false;
            }

            _piece.transform.position = transform.position;
        }
        else
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                r.enabled = true;
            }

            _readyForSound = true;
        }
    }
}
