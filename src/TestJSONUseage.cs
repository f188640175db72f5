/*
 * Parses a JSON literal and logs both items of its "arr" array: "1 : val1 , 2 : val2".
 */
using UnityEngine;
using SimpleJSON;

public class TestJSONUseage : MonoBehaviour {
	void Start () {
		JSONNode jo = JSONNode.Parse("{\"key\" : \"value\", \"arr\" : [\"val1\", \"val2\"]}");
		JSONArray arr = jo["arr"].AsArray;

		AE.Utils.print ("1 : " + (string)arr[0] + " , 2 : " + (string)arr[1]);
	}
}
