/*
 * Runs a pick-a-card bonus panel. A click on a collider tagged "Card" picks a random face and
 * flips that card: it is squashed to zero width, given the new sprite, then grown back. Once the
 * flip ends, the award is shown and the panel closes two seconds later. Closing adds the award to
 * the credits, saves the money, turns the card face down again and opens the total-win popup.
 * isSelected allows one pick per opening, and OnEnable clears it when the panel is shown again.
 */
using UnityEngine;
using System.Collections;

public class CardTouchListener : MonoBehaviour {

	public Sprite[] allCards ;
	public tk2dTextMesh bonusText;
	public Sprite CardSprite;

	/// <summary>
	/// Set by the first pick and cleared only in OnEnable, so once a card is chosen further clicks
	/// are ignored until the panel is reopened.
	/// </summary>
	bool isSelected;
	int bonusMoney = 0;
	GameObject selectedCard;
	/// <summary>
	/// Index into allCards, chosen at pick time. It sets both the revealed face and the award.
	/// </summary>
	int rndNo;
	
	/// <summary>
	/// Runs each time the panel is shown, so a new round starts with no pick and a zero award.
	/// </summary>
	void OnEnable(){
		isSelected = false;
		bonusMoney = 0;
		bonusText.text =""+bonusMoney;
		selectedCard = null;
	}
	
	// Update is called once per frame
	void Update () {
			if(!isSelected)
		{
			detechTouch();
		}
		
		if(Input.GetKeyDown(KeyCode.Escape) && this.gameObject.activeSelf){
			HidePickTheCardPanel();
		}
	}
	
	void detechTouch()
	{	
			if(Input.GetMouseButtonUp(0)){
				
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				if (Physics.Raycast(ray, out hit))
				{
					if(hit.collider.tag.Equals ("Card"))
					{	
						SoundManager.instance.PlayFlipCardSound ();
						// The integer overload excludes the upper bound, so the result is a valid
						// index from 0 to allCards.Length - 1.
						rndNo = Random.Range(0,allCards.Length);
						// Scaling x to zero is the first half of the flip. FlipCard sees the zero
						// x, swaps the sprite and starts the second half itself.
						StartCoroutine(FlipCard(hit.transform,new Vector3(0f,1f,1f)));
						selectedCard = hit.collider.gameObject;
						isSelected = true;
					}
				}
			}	
		
		if(Input.GetKeyDown(KeyCode.Escape) && this.gameObject.activeSelf){
			HidePickTheCardPanel();
		}
	}
	
	IEnumerator FlipCard(Transform targetTransform , Vector3 toScale)
	{
		float myTime = 0.3f;
		float i= 0.0f;
		// With 0.3 seconds per half, i grows by about 3.33 per second. Each half therefore
		// finishes in roughly 0.3 seconds whatever the frame rate.
		float rate= 1.0f/myTime;
		Vector3 fromScale = targetTransform.localScale;
		while (i < 1.0f)
		{
			i += rate*Time.deltaTime;
			// Vector3.Lerp clamps i at 1, so overshooting on the last frame still lands exactly on
			// toScale.
			targetTransform.localScale = Vector3.Lerp(fromScale,toScale, i);
			yield return 0;
		}
		
		// An x of zero marks the end of the first half. Any other target is the second half, and
		// that is where the award is settled.
		if(toScale.x == 0f){
			targetTransform.GetComponent<SpriteRenderer>().sprite = allCards[rndNo];
			StartCoroutine(FlipCard(targetTransform,new Vector3(1f,1f,1f)));
		}else{
			// Face 0 pays 15 times the bet; any other face pays its index plus one. With a bet of
			// 10, face 0 gives 150 and face 3 gives 40.
			if(rndNo==0){
				bonusMoney = 15 * GLOBAL.selectedbet;
			}else{
				bonusMoney = (rndNo+1) * GLOBAL.selectedbet;
			}
			bonusText.text =""+bonusMoney;
			yield return new WaitForSeconds(2f);
			HidePickTheCardPanel();
		}
		
	}
	
	
	public void HidePickTheCardPanel()
	{
		// Stops any running flip so it cannot change the card or award after the panel closes.
		// Escape can call this mid-flip, and bonusMoney is then still 0.
		StopAllCoroutines ();
		GLOBAL.totalCredit +=bonusMoney;
		SlotMachine.instance.txttotalCredits.text = ""+GLOBAL.totalCredit ;
		GuiManager.instance.StoreGameMoney ();
		// The panel is reused, so the picked card is turned face down again at its full size.
		if(selectedCard != null){
			selectedCard.GetComponent<SpriteRenderer>().sprite = CardSprite;
			selectedCard.transform.localScale = new Vector3(1f,1f,1f);
		}
		this.gameObject.SetActive (false);
		GuiManager.instance.DisplayTotalWinPopup (bonusMoney);
	}
}
