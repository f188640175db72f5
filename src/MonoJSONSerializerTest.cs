/*
 * Reads fields marked with JSONParam through reflection and writes them into a SimpleJSON object
 * under the attribute's name. Start fills a TestClass and runs JSONSerializer.main, which logs
 * each interface of List<string> and whether it is the non-generic IEnumerable or a constructed
 * IEnumerable<T>.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;
using System.Reflection;

public class MonoJSONSerializerTest : MonoBehaviour {

	void Start () {
		print ("JUST DO IT!");
		TestClass test = new TestClass();
		test.stringVal = null;
		test.intVal = 128;
		test.floatVal = 25.675f;
		JSONSerializer.main();
	}
}

public class JSONSerializer{
	
	public static void main() {
		Type listType = typeof(List<string>);
		Type[] interfaces = listType.GetInterfaces ();
		for (int i = 0; i < interfaces.Length; i++) {
			Debug.LogFormat("interface[{0}] : {1} , isOf IEnumerable : {2}, isOf IEnumerable<T> : {3}", 
			                i, 
			                interfaces[i].Name, 
			                interfaces[i].Equals(typeof(System.Collections.IEnumerable)), 
			                interfaces[i].IsGenericType && interfaces[i].GetGenericTypeDefinition().Equals(typeof(IEnumerable<>)));
		}
	}
	
	/// <summary>
	/// Only public fields are read, and only those carrying JSONParam; each non-null value is
	/// stored as its ToString text. For a TestClass with stringVal null, intVal 128 and floatVal
	/// 25.675 the result holds "ival" and "fval" as strings, and "sval" is left out.
	/// </summary>
	public static JSONClass Serialize <T>(T instance) {
		JSONClass result = new JSONClass ();
		Type itemType = typeof(T);
		MemberInfo[] mis = itemType.GetMembers();

		foreach (MemberInfo member in mis) {
			// Properties may carry JSONParam too, but only the Field case is handled here, so they
			// are passed over.
			switch(member.MemberType){
				case MemberTypes.Field:
				string fName;
				if(IsJSONable(member, out fName)){
					FieldInfo fi = instance.GetType().GetField(member.Name);
					object fVal = null;

					if((fVal = fi.GetValue(instance)) != null){
						Debug.Log("were is my fuckin field ? " + member.Name + "[" + fName + "] : " + fVal.ToString());
						result.Add(fName,fVal.ToString());
					}
				}
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Returns the name from the first JSONParam found on the member, ignoring inherited
	/// attributes; with none it gives false and a null name.
	/// </summary>
	static bool IsJSONable(MemberInfo mi, out string fieldName) {
		object[] attributes = mi.GetCustomAttributes(false);
		for (int i = 0; i < attributes.Length; i++) {
			JSONParam jsonParam = attributes[i] as JSONParam;
			if(jsonParam != null){
				fieldName = jsonParam.fieldName;
				return true;
			}
		}
		fieldName = null;
		return false;
	}

}

public class TestClass{
	[JSONParam("sval")] public string stringVal;
	[JSONParam("ival")] public int intVal;
	[JSONParam("fval")] public float floatVal;
}

[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Field | AttributeTargets.Property)]
public sealed class JSONParam: System.Attribute{
	public string fieldName;
	public JSONParam(string fieldName){
		this.fieldName = fieldName;
	}
}
