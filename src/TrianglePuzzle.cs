/*
 * Handles dragging TrianglePiece objects across a horizontal plane and a set of TriangleButton
 * answers. Selected buttons are kept in _buttons, along with flags for whether a bent and a
 * hypotenuse button are among them. Each new press runs checkSolution, which either completes the
 * level or shows failure text and starts a two-second timer that clears the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrianglePuzzle : PuzzleBase
{
    public ParticleSystem victoryEffect;

    private bool _bentClicked = false;
    private bool _hypotenuseClicked = false;
    public GameObject _failedText;
    public float failedTimer = 0.0f;  

    private List<TriangleButton> _buttons;
    private TrianglePiece _currentPiece;
    private Vector3 _hitLocation;
    private Plane _dragPlane;
    private float _maxSpeed = 20.0f;

    /// <summary>
    /// Returns every selected button to white, empties the selection and hides the failure text.
    /// </summary>
    private void failReset()
    {
        failedTimer = 0.0f;
        _failedText.SetActive(false);
        _bentClicked = false;
        _hypotenuseClicked = false;
        foreach (TriangleButton button in _buttons)
        {
            button.Reset();
        }
        _buttons.Clear();
    }

    public void buttonPressed(TriangleButton button)
    {
        // A press during the failure countdown first clears the wrong answer.
        if (failedTimer > 0f)
            failReset();

        // Pressing a selected button again deselects it without checking the solution.
        if (_buttons.Contains(button) == true)
        {
            buttonUnpressed(button);
            return;
        }

        if (button.isBent == true)
        {
            _bentClicked = true;
        }
        if (button.isHypo == true)
        {
            _hypotenuseClicked = true;
        }

        _buttons.Add(button);

        button.Selected();

        audio.Play();

        checkSolution();
    }

    public void buttonUnpressed(TriangleButton button)
    {
        if (button.isBent == true)
        {
            _bentClicked = false;
        }
        if (button.isHypo == true)
        {
            _hypotenuseClicked = false;
        }

        audio.Play();
        
        button.Reset();

        _buttons.Remove(button);
    }

    public void onPieceMouseDown(TrianglePiece piece)
    {
        _currentPiece = piece;

        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);
        Physics.Raycast(ray, out hit, 20.0f);

        // Stores the offset from the clicked point to the piece, so dragging keeps that grab point
        // under the cursor.
        _hitLocation = _currentPiece.transform.position - hit.point;
    }

    public void onPieceMouseUp(TrianglePiece piece)
    {
        _currentPiece = null;
    }

    private void Start()
    {
        // This is a static physics setting, so it applies to the whole scene.
        Physics.minPenetrationForPenalty = 0.001f;
        victoryEffect.enableEmission = false;
        _dragPlane = new Plane(Vector3.up, Vector3.zero);
        _bentClicked = false;
        _hypotenuseClicked = false;
        _failedText.SetActive(false);
        _buttons = new List<TriangleButton>();
    }

    private void FixedUpdate()
    {
        if (_currentPiece != null)
        {
            // The plane sits at the piece's own height, so the cursor point is taken at the
            // piece's level.
            _dragPlane.SetNormalAndPosition(Vector3.up, _currentPiece.transform.position);
            Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);
            float hit;
            if (_dragPlane.Raycast(ray, out hit))
            {
                Vector3 cursorPos = ray.origin + (ray.direction * hit);
                Vector3 goal = cursorPos + _hitLocation - _currentPiece.transform.position;
                // Zeroing y keeps the piece at its height, and the full offset is applied at once,
                // so the piece lands on the cursor every physics step.
                goal.y = 0;

                _currentPiece.transform.position += goal;

                Debug.DrawRay(ray.origin, ray.direction * 20.0f, Color.red);
            }
        }

        if(failedTimer > 0)
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so the timer counts down in
            // seconds.
            failedTimer -= Time.deltaTime;
            if (failedTimer < 0 && _failedText.activeInHierarchy)
                failReset();
        }
    }

    private void checkSolution()
    {
        bool victory = true;

        // Nothing is judged until at least two buttons are selected.
        if (_buttons.Count < 2)
            return;

        // Victory needs both a bent and a hypotenuse button to be selected, whatever other buttons
        // are selected with them.
        if (_hypotenuseClicked != true || _bentClicked != true)
        {
            victory = false;
        }

        if (victory)
        {
            _failedText.gameObject.SetActive(false);
            queueLevelComplete(2);
        }
        else
        {
            if ((_hypotenuseClicked != true || _bentClicked != true) && _buttons.Count > 1 ||
                _buttons.Count == 1 && _hypotenuseClicked != true && _bentClicked != true)
            {
                _failedText.gameObject.SetActive(true);

                failedTimer = 2.0f;
            }
        }
    }
}
