/// <summary>
/// The player registration; the UnifiedRequest Register mode answers with its result.
/// </summary>
public class RequestRegister {
	public class RegisterResult {
		public string UserName;
		public string PlayerId;
		public string UserId;
	}
}
