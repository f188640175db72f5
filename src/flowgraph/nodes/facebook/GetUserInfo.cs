/*
 * Graph node for a user-info step with two static helpers. Sync fires OnFailed on every call.
 * DeserializeJSONProfile parses a response into a FacebookProfile. GetPictureURL builds a picture
 * path with optional width, height and type parameters.
 */
using UnityEngine;
using System;
using Saga.Database;
using System.ComponentModel;

namespace flowgraph.nodes.facebook
{
	[System.Serializable]
	[FlowgraphNode("Facebook.GetUserInfo")]
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnSuccess", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	public class GetUserInfo : Node
	{
		public string scope;

		public GetUserInfo() : base () {}

		public void Sync() {
			SyncVia ("OnFailed");
		}

		public static FacebookProfile DeserializeJSONProfile(string response) {
			var profile = new FacebookProfile();
			profile.Parse (response);
			return profile;
		}

	    /// <summary>
	    /// The query always ends with "&amp;redirect=false", so it is never empty and the "?g"
	    /// prefix is always added; e.g. ("42", width: 50) gives
	    /// "/42/picture?g&amp;width=50&amp;redirect=false".
	    /// </summary>
	    public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null) {
	        
			string url = string.Format ("/{0}/picture", facebookID);
			
			string query = width != null ? "&width=" + width.ToString() : string.Empty;
			query += height != null ? "&height=" + height.ToString() : string.Empty;
			query += type != null ? "&type=" + type : string.Empty;
			query += "&redirect=false";
			
			if (query != string.Empty) {
				url += ("?g" + query);
			}

			return url;
	    }

		[TypeConverter(typeof(JSONClassConverter<FacebookProfile>))]
		public class FacebookProfile:DbBase {

			[Db("first_name")]
			public string FirstName { get; set; }
		}
	}
}
