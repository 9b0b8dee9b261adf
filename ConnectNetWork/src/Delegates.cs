//UnityScript 编译器生成的委托类型（CompilerGenerated 的适配器使用）
public delegate void ArrayMessageHandler(UnityScript.Lang.Array message);
public delegate void VoidHandler();
