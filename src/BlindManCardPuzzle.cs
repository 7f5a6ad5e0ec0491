/*
 * Counts the distinct solution cards that are clicked and gives each one the selected material the
 * first time it is chosen. When the count reaches solutionCardCount, level completion is queued
 * after two seconds, while clicking any non-solution card queues failure.
 */
using UnityEngine;

public class BlindManCardPuzzle : PuzzleBase 
{
    public ParticleSystem victoryFanfare;
    public Material selectedCardMaterial;
    public int solutionCardCount = 2;
    private int _solutionCardsSelected = 0;
    private System.Collections.Generic.HashSet<BlindManCard> _selectedCards = new System.Collections.Generic.HashSet<BlindManCard>();
    
	// Use this for initialization
	public void Start () 
    {
        victoryFanfare.enableEmission = false;
        _solutionCardsSelected = 0;
	}
	
    public void selectCard(BlindManCard card)
    {
        // HashSet.Add returns false for a card that was already chosen, so clicking a solution
        // card again neither counts it twice nor falls into the failure branch.
        if (card.isSolutionCard && _selectedCards.Add(card))
        {
            card.renderer.material = selectedCardMaterial;
            _solutionCardsSelected += 1;
            if (_solutionCardsSelected == solutionCardCount)
            {
                queueLevelComplete(2.0f);
            }
        }
        else if (!card.isSolutionCard)
        {
            queueLevelFailed(2.0f, false);
        }
    }
}
