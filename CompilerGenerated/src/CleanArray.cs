/*
 * Adjusts panels as they open and close, keyed on the GameObject's name and on InitApp.SetupMode.
 * Some panels reset AndroidBack and register themselves. Others hide GO[0], and may move GO[1],
 * only in "Registration" or "Forgot" mode. OnDisable undoes those changes.
 */
using UnityEngine;

public class CleanArray : MonoBehaviour {

    public GameObject[] GO;
    // Use this for initialization
    public void  Start (){
	
	}
	
	public void  OnEnable (){
   	  switch(name){
   	     // The main panel also empties SetupMode, so panels opened later from it take their
   	     // default path.
   	     case "cjh_Main_Panel":
				AndroidBack.clean();
		    	AndroidBack.Addthis(this.gameObject);
		    	InitApp.SetupMode = "";
				  break;
   	     case "sjs_Out_Log_Panel":
				AndroidBack.clean();
				AndroidBack.Addthis(this.gameObject);
				  break;
   	     case "sjs_BindPrint_Panel":
				// GO[0] is hidden only in Registration mode, but OnDisable shows it again in any
				// mode.
				if( InitApp.SetupMode.Equals("Registration") )
				{
					AndroidBack.clean();
					AndroidBack.Addthis(this.gameObject);
					
					NGUITools.SetActiveSelf( GO[0] , false );
				}
				  break;
   	     case "sjs_Set_Email_password_Panel":
				// Forgot mode moves GO[1] to y 223. OnDisable puts it back at 123, but only if
				// SetupMode is still "Forgot" then.
				if( InitApp.SetupMode.Equals("Forgot") )
				{
					NGUITools.SetActiveSelf( GO[0] , false );
					
					GO[1].transform.localPosition = new Vector3(0,223,0);
				}
				  break;
   	     case "sjs_Set_password_Panel":
				if( InitApp.SetupMode.Equals("Forgot") )
				{
					NGUITools.SetActiveSelf( GO[0] , false );
					
					GO[1].transform.localPosition = new Vector3(0,223,0);
				}
				  break;
   	     }
	}
	
	// Update is called once per frame
	public void  Update (){
	
	}
	
	public void OnDisable()
	{
   	  switch(name){
   	     case "sjs_BindPrint_Panel":

					NGUITools.SetActiveSelf( GO[0] , true );
				  break;
   	     case "sjs_Set_Email_password_Panel":
   	     		if( InitApp.SetupMode.Equals("Forgot") )
				{
					NGUITools.SetActiveSelf( GO[0] , true );
					GO[1].transform.localPosition = new Vector3(0,123,0);
				}
				  break;
   	     case "sjs_Set_password_Panel":
   	     		if( InitApp.SetupMode.Equals("Forgot") )
				{
					NGUITools.SetActiveSelf( GO[0] , true );
					GO[1].transform.localPosition = new Vector3(0,123,0);
				}
				  break;
   	     }			
	}

}
