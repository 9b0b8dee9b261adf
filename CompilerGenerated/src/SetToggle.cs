/*
 * Keeps a row of UIToggle children in step with the page centred by the UICenterOnChild on GO[0].
 * Each frame it reads Num and, when Num changes, switches the toggles.
 */
using UnityEngine;

[System.Serializable]
public class SetToggle : MonoBehaviour {

public GameObject[] GO; 
public int GridPosition ;
public int lastTog;
	public SetToggle(){}
	public virtual void Update()
	{
		if(GO[0].transform.childCount>0)
		{ 
			GridPosition=(GO[0].GetComponent(typeof(UICenterOnChild)) as UICenterOnChild).Num;
			if(lastTog!=GridPosition)
			{
				setToggle(GridPosition);
			}
		}
	}
	public virtual void setToggle(int GridPosition)
	{
		(this.transform.GetChild(lastTog).GetComponent(typeof(UIToggle))as UIToggle).value=false;
		
		(this.transform.GetChild(GridPosition).GetComponent(typeof(UIToggle))as UIToggle).value=true;
		
		// Remembered so that the next change can switch this toggle off.
		lastTog=GridPosition;
	}
	
	public virtual void OnDisable()
	{
		lastTog=0;
		GridPosition=0;
	}
	 
	public virtual void Main(){}
}
