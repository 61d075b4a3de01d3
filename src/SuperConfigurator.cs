using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class SuperConfigurator
{
    public static string COMPANY_NAME = "Sample Game Studio";
    public static string PRODUCT_NAME = "Dog Simulator 2018";
    public static string BUNDLE_IDENTIFIER = "com.samplegamestudio.dogimulator2018";
    public static string BUNDLE_VERSION = "1.0";
    public static int BUNDLE_VERSION_CODE = 6;
}
