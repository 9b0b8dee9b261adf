/*
 * Drives one printer row in a list. SetData fills the labels from a record and stores the row's
 * serial number. bind, Unbind and delt send a command string built from the user id and that
 * serial through ServerConnection, then raise isUp. While isUp is set, LateUpdate polls the shared
 * reply strings on InitApp. When one arrives, it updates the connection state and tip text on
 * InitApp, calls back into the PrintChoose component four parents up, clears the replies and moves
 * to static_GameOb[1]. GO[6] and GO[7] are toggled as a pair, one shown and the other hidden.
 */
using UnityEngine;

public class mainListP:MonoBehaviour{
	private string Brand;
	private string Model;
	private string Color;
	private string SN;
	private string Time;
	private bool isC;
	private string str;
	/// <summary>
	/// Set by Connect and cleared once a reply is handled, so a row only polls the shared replies
	/// after it has sent a command.
	/// </summary>
	private bool isUp=false;
	private bool has_Camera=false;
	private string company_logo_url;
	/// <summary>
	/// Kept paired with slider GO[8]: true goes with value 1 and false with value 0. Lock_UnLock
	/// flips both, while bind and Unbind reset them to true.
	/// </summary>
	private bool Lock_boo=true;
	public GameObject[] GO;
	// Use this for initialization
	void Start () {
	
	}
	void  LateUpdate(){
		if(isUp){
			// Replies arrive in static fields on InitApp. The row checks every frame until at
			// least one is non-empty, then handles it once.
			if(!InitApp.Con_str.Equals(string.Empty)||!InitApp.DisCon_str.Equals(string.Empty) || !InitApp.Unbind_str.Equals(string.Empty) ){
				print("APPConnect3D");
				isUp=false;
				// Success counts only when the printer id currently bound on InitApp equals this
				// row's serial. Otherwise control falls through to the remaining checks.
				if(InitApp.Con_str.Contains("APPConnect3D:0")&&InitApp.Current_BindingPrinter_Id.Equals(SN)){
					InitApp.LogReTipLabel=Localization.Get("Connection_sucessed");
					InitApp.IsConnected=true;
					InitApp.Has_Camera=has_Camera;
					print("has_Camera==="+has_Camera);
					NGUITools.SetActiveSelf(GO[6],true);
					NGUITools.SetActiveSelf(GO[7],false);
                    // Loads the company logo URL stored by SetData into the shared texture
                    // static_GameOb[35].
                    reLogo(company_logo_url);
					gameObject.transform.parent.parent.parent.parent.gameObject.GetComponent<PrintChoose>().Change_Button(InitApp.Current_BindingPrinter_Id,InitApp.IsConnect);		
				}
				else if(InitApp.Con_str.Contains("APPConnect3D:1"))
				{
					InitApp.LogReTipLabel=Localization.Get("The_printer_has_binding");
					gameObject.transform.parent.parent.parent.parent.gameObject.GetComponent<PrintChoose>().Change_Button(InitApp.Current_BindingPrinter_Id,InitApp.IsConnect);
				}
				else if(InitApp.Con_str.Contains("APPConnect3D:2"))
				{
					InitApp.LogReTipLabel=Localization.Get("An_unknown_error");
					gameObject.transform.parent.parent.parent.parent.gameObject.GetComponent<PrintChoose>().Change_Button(InitApp.Current_BindingPrinter_Id,InitApp.IsConnect);
				}
				else if(InitApp.Con_str.Contains("APPConnect3D:3")){
					InitApp.LogReTipLabel=Localization.Get("The_target_printer_is_not_online");
					gameObject.transform.parent.parent.parent.parent.gameObject.GetComponent<PrintChoose>().Change_Button(InitApp.Current_BindingPrinter_Id,InitApp.IsConnect);
				}
				else if(InitApp.DisCon_str.Contains("APPDisConnect3D:0")){
					print("APPDisConnect3D");
					InitApp.Help_SN=string.Empty;
					InitApp.LogReTipLabel=Localization.Get("The_printer_disconnected");
					InitApp.IsConnect=false;
					InitApp.IsConnected=false;
					InitApp.Current_BindingPrinter_Id=string.Empty;
					NGUITools.SetActiveSelf(GO[6],false);
					NGUITools.SetActiveSelf(GO[7],true);
					// Puts the "logo" texture from Resources back in place of the company logo
					// loaded by reLogo.
					InitApp.static_GameOb[35].GetComponent<UITexture>().mainTexture=Resources.Load("logo") as Texture;
					gameObject.transform.parent.parent.parent.parent.gameObject.GetComponent<PrintChoose>().ButtonAction(InitApp.IsConnect);
				}
				else if(InitApp.Unbind_str.Contains("APPUnbind3D:0")){
					print("APPUnbind3D");
					InitApp.Help_SN=string.Empty;
					InitApp.static_GameOb[35].GetComponent<UITexture>().mainTexture=Resources.Load("logo") as Texture;
					InitApp.LogReTipLabel=Localization.Get("The_printer_has_unbound");
					InitApp.IsConnect=false;
					InitApp.IsConnected=false;
					InitApp.Current_BindingPrinter_Id=string.Empty;
					// After an unbind the whole list is rebuilt through PrintChoose, rather than
					// just switching buttons.
					gameObject.transform.parent.parent.parent.parent.gameObject.GetComponent<PrintChoose>().RefreshList();
				}
				// All three replies are cleared whichever branch ran, even when none matched, so
				// the next row that sets isUp does not handle a stale reply.
				InitApp.Con_str=string.Empty;
				InitApp.DisCon_str=string.Empty;
				InitApp.Unbind_str=string.Empty;
				AndroidBack.nextScene(InitApp.static_GameOb[1]);		
			}
		}
	}
	public virtual void SetData(string Brand_s,string Model_s,string Color_s,string SN_s,string Time_s,string isC_s,string pic_url,string hasCamera,string company_logo_url_s){
		Brand=Brand_s;
		Model=Model_s;
		Color=Color_s;
		SN=SN_s;
		Time=Time_s;
		company_logo_url=company_logo_url_s;
		// The row shows as connected only if the record's flag is "1" and InitApp.IsConnect is
		// already true. For example, "1" with IsConnect false leaves GO[7] shown.
		if(isC_s.Equals("1")&&InitApp.IsConnect){
			isC=true;
		}
		else{
			isC=false;
		}
		if(hasCamera.Equals("1")){
			has_Camera=true;
		}
		else{
			has_Camera=false;
		}
		GO[0].GetComponent<UILabel>().text=Localization.Get("Brand")+":"+Brand_s;
        GO[1].GetComponent<UILabel>().text=Localization.Get("MacModel")+":"+Model_s;
    	GO[2].GetComponent<UILabel>().text=Localization.Get("Color")+":"+Color_s;
    	GO[3].GetComponent<UILabel>().text=Localization.Get("Serial_nomber")+":"+SN_s;
		GO[4].GetComponent<UILabel>().text=Time_s;
		// The picture downloads only while the texture is empty, so calling SetData again on the
		// same row keeps its first picture.
		if(GO[5].GetComponent<UITexture>().mainTexture==null)
		AsyncImageDownload.Instance.SetAsyncImage(pic_url,GO[5].GetComponent<UITexture>());
		
		if(isC){

			NGUITools.SetActiveSelf(GO[6],true);
			NGUITools.SetActiveSelf(GO[7],false);
		}
		else {
			

			NGUITools.SetActiveSelf(GO[6],false);
			NGUITools.SetActiveSelf(GO[7],true);
		}
	}
	public virtual void SetStatus(string id){
		// This check can only hide the connected state; a matching id leaves the pair unchanged.
		if(!id.Equals(SN)){
			NGUITools.SetActiveSelf(GO[6],false);
			NGUITools.SetActiveSelf(GO[7],true);
		}
	}
	public virtual void Unbind(){
		print("unbind----"+SN);
		// Commands use the form prefix:userId|serial. For example, user 42 and serial AB1 give
		// "APPDisConnect3D:42|AB1".
		str="APPDisConnect3D:"+InitApp.User_ID+"|"+SN;
		GO[8].GetComponent<UISlider>().value=1;
		Lock_boo=true;
		Connect(str);
	}
	 public virtual void bind(){
		print("bind----"+SN);
		str="APPConnect3D:"+InitApp.User_ID+"|"+SN;
		GO[8].GetComponent<UISlider>().value=1;
		Lock_boo=true;
		Connect(str);
	}
	public virtual void Lock_UnLock(){
		if(Lock_boo){
			Lock_boo=false;
			GO[8].GetComponent<UISlider>().value=0;
		}
		else{
			GO[8].GetComponent<UISlider>().value=1;
			Lock_boo=true;
		}
	}
	public virtual void delt(){
		print("delt----"+SN);
		// Unlike bind and Unbind, this leaves the slider and the lock flag as they are. LateUpdate
		// handles the reply by clearing the binding and rebuilding the list.
		str="APPUnbind3D:"+InitApp.User_ID+"|"+SN;
		Connect(str);
	}
	public virtual void Connect(string str){
		ServerConnection.Send(str);
		// Only marks a reply as expected; LateUpdate picks up the answer on a later frame.
		isUp=true;
	}
	public virtual void reLogo(string logo_url){
		AsyncImageDownload.Instance.SetAsyncImage(logo_url,InitApp.static_GameOb[35].GetComponent<UITexture>());
	}
	/// <summary>
	/// Shows the connected state on the row whose serial equals ID and the other state on every
	/// other row.
	/// </summary>
	public virtual void Link_Scc(string ID){
		if(ID==SN){
			NGUITools.SetActiveSelf(GO[6],true);
			NGUITools.SetActiveSelf(GO[7],false);
		}
		else
		{
			NGUITools.SetActiveSelf(GO[6],false);
			NGUITools.SetActiveSelf(GO[7],true);
		}
	}
	
	public virtual void test(){
		print("Sn------------="+SN);
	}
}
