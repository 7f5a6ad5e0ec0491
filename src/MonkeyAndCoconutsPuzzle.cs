/*
 * Runs a puzzle where coconuts are dropped onto an elliptical island split into sections, swiped
 * to split them in half, and checked against a target count per section. Start builds one
 * IslandSection per sector, running from that sector's position to the next one's. landCoconut
 * puts a coconut in the section whose boundaries straddle its direction from the origin, or
 * destroys it if it lies outside the ellipse. solve counts each section, with two halves making
 * one whole, and queues success or failure.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonkeyAndCoconutsPuzzle : PuzzleBase
{
  /// <summary>
  /// Stores one section's boundary points and target count. _coconuts is kept current by the
  /// coconuts' landInSection and landInWater calls, not by the puzzle itself.
  /// </summary>
  [System.Serializable]
  public class IslandSection
  {
    public Vector2                        start;
    public Vector2                        end;
    public int                            coconutsInSolution;

    public List<MonkeyAndCoconutsCoconut> _coconuts;

    public IslandSection(Vector2 start, Vector2 end, int coconutsInSolution)
    {
      this.start = start;
      this.end = end;
      this.coconutsInSolution = coconutsInSolution;
      _coconuts = new List<MonkeyAndCoconutsCoconut>();
    }

    public void addCoconut(MonkeyAndCoconutsCoconut coconut)
    {
      _coconuts.Add(coconut);
    }
    public void removeCoconut(MonkeyAndCoconutsCoconut coconut)
    {
      _coconuts.Remove(coconut);
    }
  }
  public MonkeyAndCoconutsSector[] sectors;

  public GameObject                islandExtents;
  public GameObject                coconutPrefab;
  public ParticleSystem victoryFanfare;

  public List<IslandSection>       _island;

  private bool                     _swiping;
  private Vector2                  _swipeStart;

  public void OnMouseDown()
  {
    _swiping = true;
    _swipeStart = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
  }
  /// <summary>
  /// A coconut near the swipe line is split, and a half-coconut is spawned 65 units to its right.
  /// The break ends the inner loop at the first hit, so one swipe splits at most one coconut per
  /// section.
  /// </summary>
  public void OnMouseUp()
  {
    _swiping = false;

    var swipeEnd = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

    foreach (IslandSection section in _island)
    {
      foreach (MonkeyAndCoconutsCoconut coconut in section._coconuts)
      {
        var swipe = swipeEnd - _swipeStart;
        var p = Camera.main.WorldToScreenPoint(coconut.transform.position);
        var cp = new Vector2(p.x, p.y);
        var toCoconut = cp - _swipeStart;
        var dot = Vector2.Dot(toCoconut, swipe.normalized);
        // Only coconuts whose projection falls between the swipe's start and end count, and then
        // only within 60 pixels of the line; a tap with no movement is no swipe.
        if (swipe.magnitude > 0 && dot >= 0 && dot <= swipe.magnitude)
        {
          // Foot of the perpendicular from the coconut to the swipe. For example, a swipe
          // (0,0)→(100,0) and a coconut at (40,30) give dot 40, foot (40,0) and distance 30, which
          // is within 60.
          var line = _swipeStart + swipe.normalized * dot;
          var fromLine = cp - line;

          if (fromLine.magnitude <= 60 && !coconut.isHalfcoconut)
          {
            coconut.split();
            spawnCoconut(coconut.transform.position + new Vector3(65, 0, 0), true);
            break;
          }
        }
      }
    }
  }

  // Use this for initialization
  public void Start()
  {
    _island = new List<IslandSection>();
    for (int i = 0; i < sectors.Length; ++i)
    {
      var a = sectors[i].transform.position;
      // The modulo wraps the last sector back to the first, so three sectors give sections 0→1,
      // 1→2 and 2→0.
      var b = sectors[(i + 1) % sectors.Length].transform.position;
      _island.Add(new IslandSection(new Vector2(a.x, a.y), new Vector2(b.x, b.y), sectors[i].coconutsInSolution));
    }

    _swiping = false;
    _swipeStart = Vector2.zero;
  }

  public void solve()
  {
    var isCorrect = true;
    foreach (IslandSection island in _island)
    {
      int c = 0;
      int halfC = 0;
      foreach (MonkeyAndCoconutsCoconut coconut in island._coconuts)
      {
        if (coconut.isHalfcoconut)
        {
          ++halfC;
        }
        else
        {
          ++c;
        }
      }

      // Halves pair up by integer division, so an odd half is ignored. For example, 2 wholes and 3
      // halves count as 3.
      c += halfC / 2;

      // The first section that misses its target fails the whole check.
      if (c != island.coconutsInSolution)
      {
        isCorrect = false;
        break;
      }
    }

    if (isCorrect)
      queueLevelComplete(2.0f);
    else
      queueLevelFailed(2.0f, false);
  }

  public void landCoconut(MonkeyAndCoconutsCoconut coconut)
  {
    var p = new Vector2(coconut.transform.position.x, coconut.transform.position.y);

    var xa = islandExtents.transform.position.x;
    var yb = islandExtents.transform.position.y;
    // Ellipse test centred at the world origin, with semi-axes taken from islandExtents' x and y.
    // For example, extents (200,100) and point (100,50) give 0.25+0.25=0.5, which is on the
    // island.
    bool coconutOnIsland = p.x * p.x / (xa * xa) + p.y * p.y / (yb * yb) <= 1;

    if (coconutOnIsland)
    {
      // norm is p turned 90 degrees, so each dot tells which side of the line through the origin
      // and p a point lies on. A section matches when its start is on the non-negative side and
      // its end is on the negative side. If none matches, the coconut keeps any earlier section.
      var norm = new Vector2(-p.y, p.x);
      foreach (IslandSection section in _island)
      {
        if (Vector2.Dot(section.start, norm) >= 0 && Vector2.Dot(section.end, norm) < 0)
        {
          coconut.landInSection(section);
          break;
        }
      }
    }
    else
    {
      // landInWater runs first so the section's list drops the coconut before it is destroyed.
      coconut.landInWater();
      Destroy(coconut.gameObject);
    }
  }

  public MonkeyAndCoconutsCoconut spawnCoconut(Vector3 position, bool isHalf)
  {
    var child = Instantiate(coconutPrefab, position, Quaternion.identity) as GameObject;
    child.SetActive(true);
    var nc = child.GetComponent<MonkeyAndCoconutsCoconut>();
    // Halves are mirrored on x and marked split before landing, so they register as halves in
    // whatever section they land in.
    if (isHalf)
    {
      var ls = child.transform.localScale;
      ls.x = -ls.x;
      child.transform.localScale = ls;

      nc.split();
    }
      
    landCoconut(nc);

    return nc;
  }

}
