using UnityEngine;

public class SelectableSaveSlots : MonoBehaviour 
{
	public int selection;
	public SaveSlotUI[] slots;

	public void ChangeSelection(int i)
	{
		selection = i;
	}

	/// <summary>
	/// selection indexes slots directly, so it must stay within 0 to slots.Length - 1.
	/// SaveSlotUI.OnSelect sets it from the slot's enum value.
	/// </summary>
	public void OnA()
	{
		//if it has save data load it 
		if (slots [selection].containsSaveData)
		{
			slots [selection].OnClickLoadSave ();
		}
		else
		{
			//otherwise create a new save 
			slots [selection].OnClickStartNewGame ();
		}
	}

	//delete 
	public void OnY()
	{
		// Y only deletes an occupied slot. Empty slots ignore it.
		if (slots [selection].containsSaveData)
		{
			slots [selection].OnClickDeleteSave ();
		}
	}
}
