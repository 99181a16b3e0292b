/*
 * Picks one random shoe and one random glove from this object's first two children, activates them
 * and reports the choices to the manager. GetShoe and GetGlove give the chosen index until SetShoe
 * or SetGlove marks it returned, after which they give -5.
 */
using UnityEngine;

public class TekCiftCharacter : MonoBehaviour {

	int shoeCount;
	int gloveCount;
	public int shoeChosen;
	public int gloveChosen;
	bool gloveReturned;
	bool shoeReturned;
	public TekCiftManager manager;
	// Use this for initialization
	void Start () {
		shoeCount = transform.GetChild(0).childCount;
		gloveCount = transform.GetChild(1).childCount;

		shoeChosen = Random.Range(0,shoeCount);
		gloveChosen = Random.Range(0,gloveCount);

		manager.SetItems(true, shoeChosen);
		manager.SetItems(false, gloveChosen);


		// Only the chosen variant is switched on; the other children keep their current state.
		transform.GetChild(0).GetChild(shoeChosen).gameObject.SetActive(true);
		transform.GetChild(1).GetChild(gloveChosen).gameObject.SetActive(true);

	}

	public int GetGlove()
	{
		if(!gloveReturned)
		{
			return gloveChosen;
		}
		else
		{
			return -5;
		}
	}

	public int GetShoe()
	{
		if(!shoeReturned)
		{
			return shoeChosen;
		}
		else
		{
			return -5;
		}
	}

	public void SetGlove()
	{
		gloveReturned = true;

	}
	public void SetShoe()
	{
		shoeReturned = true;

	}

}
