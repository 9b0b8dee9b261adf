/*
 * Wraps handler delegates so they fit other delegate signatures, and declares three enums.
 * ArrayMessageThreadAdapter.Adapt produces a ParameterizedThreadStart whose object argument is
 * turned into a UnityScript Array before the wrapped handler runs. VoidEventAdapter.Adapt produces
 * a UIEventListener.VoidDelegate that calls a parameterless handler.
 */
using UnityEngine;
using Boo.Lang.Runtime;

namespace CompilerGenerated
{
	[System.Serializable]
	internal sealed class ArrayMessageThreadAdapter : System.Object
	{
		
		protected ArrayMessageHandler target;
		
		public
		ArrayMessageThreadAdapter( ArrayMessageHandler from )
		{
			target = from;
		}
		
		public void
		Invoke( System.Object message )
		{
			System.Object argument = message;
			// A non-Array message is coerced through the Boo runtime before the cast, so a
			// coercion failure surfaces as an exception on the new thread.
			if ( !( message is UnityScript.Lang.Array ) )
				argument = RuntimeServices.Coerce( argument, typeof(UnityScript.Lang.Array) );
			// By this point the argument is either the original Array or the coerced result.
			target.Invoke( (UnityScript.Lang.Array)argument );
		}
		
		public static System.Threading.ParameterizedThreadStart
		Adapt( ArrayMessageHandler from ){ return ( new System.Threading.ParameterizedThreadStart( new ArrayMessageThreadAdapter( from ).Invoke ) ); }
		
	}
	[System.Serializable]
	internal sealed class VoidEventAdapter : System.Object
	{
		
		protected VoidHandler target;
		
		public
		VoidEventAdapter( VoidHandler from )
		{
			target = from;
		}
		
		public void
		Invoke( UnityEngine.GameObject go )
		{
			// The GameObject supplied by the event is discarded.
			target.Invoke();
		}
		
		public static UIEventListener.VoidDelegate
		Adapt( VoidHandler from ){ return ( new UIEventListener.VoidDelegate( new VoidEventAdapter( from ).Invoke ) ); }
		
	}
}
[System.Serializable]
public enum FallOff
{
	Gauss,
	Linear,
	Needle,
	
}
[System.Serializable]
public enum Stretch
{
	up,
	down,
	nodo,
	
}
[System.Serializable]
public enum ZOOM
{
	I,
	O,
	U,
	D,
	nodo,
	
}
