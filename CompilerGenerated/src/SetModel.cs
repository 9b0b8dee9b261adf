/*
 * Shows a Product's StlId in the first child's UILabel, and logs that id when the second child is
 * clicked.
 */
using UnityEngine;
[System.Serializable]
public class SetModel : MonoBehaviour{
	public Product model;
	public SetModel(){}
	public virtual void Awake()
	{            
		 
		UIEventListener.Get(this.transform.GetChild(1).gameObject).onClick=delegate(GameObject _go)
		{
			// test reads model, so setData must run before any click.
			this.test();
		};
	}
	public virtual void setData(Product m)
	{
		model=m;
		(this.transform.GetChild(0).GetComponent(typeof(UILabel))as UILabel).text=m.StlId;
	}
	public virtual void test()
	{
		 
		print("======测试打印按钮======="+model.StlId);
	}
	public virtual void Main(){}
}
