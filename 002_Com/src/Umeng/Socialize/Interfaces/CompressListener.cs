/*
 * Binds a Java listener whose one method takes a byte array and returns one, per the JNI signature
 * "([B)[B". The runtime finds the invoker by the type and assembly names in the Register strings,
 * so any rename must be mirrored there.
 */
using Android.Runtime;

namespace Com.Umeng.Socialize.Interfaces
{
	/// <summary>
	/// Same byte-array-in, byte-array-out shape as CompressThumb below.
	/// </summary>
	public delegate byte[] CompressHandler (byte[] p0);

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.umeng.socialize.interfaces']/interface[@name='CompressListener']"
	[Register ("com/umeng/socialize/interfaces/CompressListener", "", "Com.Umeng.Socialize.Interfaces.ICompressListenerInvoker")]
	public partial interface ICompressListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.socialize.interfaces']/interface[@name='CompressListener']/method[@name='compressThumb' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("compressThumb", "([B)[B", "GetCompressThumb_arrayBHandler:Com.Umeng.Socialize.Interfaces.ICompressListenerInvoker, Solmetra.Share.Android")]
		byte[] CompressThumb (byte[] p0);
	}
}
