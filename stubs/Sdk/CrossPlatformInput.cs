// Stand-in for Unity Standard Assets' CrossPlatformInput: the scripts only name its namespace.
namespace UnityStandardAssets.CrossPlatformInput { }
