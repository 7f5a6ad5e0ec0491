/*
 * Checks the bowls every frame. A bowl, counting fish in a bowl nested in it, that holds a
 * non-zero even number of fish starts a 7-second countdown. From 2 seconds left, such bowls turn
 * bloody, and once the countdown drops below zero the level fails. The countdown returns to -1
 * when no such bowl remains. The level completes when every fish is in a bowl and no bowl holds an
 * even count.
 */
using UnityEngine;

public class PiranhaPuzzleSolver : PuzzleBase
{
  public ParticleSystem victoryFanfare;

  public PiranhaPuzzleBowl[] _bowls;
  public PiranhaPuzzleFish[] _fish;

  public float _countDownToExtinction;

  // Use this for initialization
  public void Start()
  {
    _bowls = FindObjectsOfType(typeof(PiranhaPuzzleBowl)) as PiranhaPuzzleBowl[];
    _fish = FindObjectsOfType(typeof(PiranhaPuzzleFish)) as PiranhaPuzzleFish[];

    _countDownToExtinction = -1;
  }

  // Update is called once per frame
  public void Update()
  {
    // A negative value means no countdown is running, and -1 is the idle value.
    var panicMode = _countDownToExtinction >= 0;
    if (panicMode)
    {
      _countDownToExtinction -= Time.deltaTime;
      if (_countDownToExtinction <= 2.0f)
      {
        foreach (PiranhaPuzzleBowl bowl in _bowls)
        {
          var count = countFishInBowl(bowl);
          if (count > 0 && count % 2 == 0)
          {
            bowl.fillWithBlood();
          }
        }
      }
      if (_countDownToExtinction < 0)
      {
        queueLevelFailed(2.0f, false);
        return;
      }
    }

    var solved = true;

    foreach (PiranhaPuzzleFish fish in _fish)
    {
      if (fish._currentBowl == null)
        solved = false;
    }

    bool problem = false;
    foreach (PiranhaPuzzleBowl bowl in _bowls)
    {
      var fishCount = countFishInBowl(bowl);
      if (fishCount > 0 && fishCount % 2 == 0)
      {
        problem = true;
        // The timer is set only when it is not already counting, so another even bowl does not
        // restart it.
        if (!panicMode)
          _countDownToExtinction = 7f;
      }
    }

    if (problem)
      solved = false;
    else
      _countDownToExtinction = -1;

    if (solved && (_countDownToExtinction < 0 || _countDownToExtinction > 2.0f))
    {
      queueLevelComplete(2.0f);
    }
  }

  /// <summary>
  /// Counts this bowl's fish plus those of one directly nested bowl, without following deeper
  /// nesting. For example, 1 fish here and 1 in the nested bowl gives 2, which starts the
  /// countdown.
  /// </summary>
  private int countFishInBowl(PiranhaPuzzleBowl bowl)
  {
    int result = 0;

    foreach (PiranhaPuzzleBowl.Slot slot in bowl._fishSlots)
    {
      if (slot.occupant != null)
        ++result;
    }

    if (bowl._bowlSlot != null && bowl._bowlSlot.occupant != null)
    {
      var bw = bowl._bowlSlot.occupant.GetComponent<PiranhaPuzzleBowl>();
      foreach (PiranhaPuzzleBowl.Slot slot in bw._fishSlots)
      {
        if (slot.occupant != null)
          ++result;
      }
    }

    return result;
  }
}
