/*
 * Compares inputs A and B and sends control to OnTrue when the comparison holds, otherwise to
 * Else. Sync picks a getResult overload from A's anchor type: numbers are compared as floats,
 * strings and bools only for equality, and other values and arrays by reference. Any case that an
 * overload does not handle returns false and so leads to Else.
 */
using UnityEngine;

/**
 * If
 **/
namespace flowgraph.nodes.logic {
	[System.Serializable]
	[FlowgraphNode("IfElse")]
	[FlowgraphInput("A", AnchorType.Other)]
	[FlowgraphInput("B", AnchorType.Other)]
	[FlowgraphOutput("OnTrue", AnchorType.Event)]
	[FlowgraphOutput("Else", AnchorType.Event)]
    [FlowgraphInput("Sync", AnchorType.Default)]
	public class IfElse : Node {
		
		/// <summary>
		/// Numbered 0 to 5 in the order shown; Not means not equal, and the ordering members only
		/// make sense for numbers.
		/// </summary>
		public enum Operation {
			Lower = 0,
			LowerOrEqual,
			Equal,
			GreaterOrEqual,
			Greater,
			Not
		}

		public Operation operation = Operation.Equal;

		public IfElse () {
		}

		/// <summary>
		/// Sync never reaches this overload, because it sends Integer inputs through the float
		/// version.
		/// </summary>
		public bool getResult(int a, int b, Operation op) {
			bool result = false;

			switch (operation) {
				case Operation.Lower:
					result = a < b;
					break;
				case Operation.LowerOrEqual:
					result = a <= b;
					break;
				case Operation.Equal:
					result = a == b;
					break;
				case Operation.GreaterOrEqual:
					result = a >= b;
					break;
				case Operation.Greater:
					result = a > b;
					break;
				case Operation.Not:
					result = a != b;
					break;
			}
			return result;
		}
		
		public bool getResult(float a, float b, Operation op) {
			bool result = false;
			
			switch (operation) {
				case Operation.Lower:
					result = a < b;
					break;
				case Operation.LowerOrEqual:
					result = a <= b;
					break;
				case Operation.Equal:
					result = a == b;
					break;
				case Operation.GreaterOrEqual:
					result = a >= b;
					break;
				case Operation.Greater:
					result = a > b;
					break;
				case Operation.Not:
					result = a != b;
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Compares string values for Equal and Not only; every other operation returns false, so
		/// Lower on "a" and "b" takes Else.
		/// </summary>
		public bool getResult(string a, string b, Operation op) {
			bool result = false;
			
			switch (operation) {
				case Operation.Equal:
					result = a == b;
					break;
				case Operation.Not:
					result = a != b;
					break;
			}
			return result;
		}

		/// <summary>
		/// Uses reference equality, so two separately boxed 3s are not Equal: Equal gives false and
		/// Not gives true. Ordering operations give false.
		/// </summary>
		public bool getResult(object a, object b, Operation op) {
			bool result = false;
			
			switch (operation) {
			case Operation.Equal:
				result = a == b;
				break;
			case Operation.Not:
				result = a != b;
				break;
			}
			return result;
		}
		
		public bool getResult(bool a, bool b, Operation op) {
			bool result = false;
			
			switch (operation) {
				case Operation.Equal:
					result = a == b;
					break;
				case Operation.Not:
					result = a != b;
					break;
			}
			return result;
		}
		
		public object A {
			get { return getInputValue("A"); }
		}

		public object B {
			get { return getInputValue("B"); }
		}

        public void Sync() {
        	bool result = false;
			// Only A's anchor type chooses the path, and B is cast or converted the same way;
			// Default, Event and Function leave result false.
			switch (getInput("A").anchorType) {
                case AnchorType.Other:
				case AnchorType.Array:
					result = getResult(A, B, operation);
					break;
                case AnchorType.Float:
                case AnchorType.Integer:
					// Both sides become floats, so an Integer 3 equals a Float 3.0; ints above
					// 16777216 may round, e.g. 16777217 becomes 16777216.
					result = getResult(System.Convert.ToSingle(A), System.Convert.ToSingle(B), operation);
					break;
                case AnchorType.String:
					result = getResult((string)A, (string)B, operation);
					break;
                case AnchorType.Bool:
					result = getResult((bool)A, (bool)B, operation);
					break;
			}

			if (result) {
                SyncVia("OnTrue");
			} else {
                SyncVia("Else");
			}
		}
	}
}
