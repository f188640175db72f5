using Saga;

/// <summary>
/// The monsters of one wave of a quest floor. Reads the cloud's "waves" collection, whose
/// documents are named quest/encounter/floor/wave.
/// </summary>
public class RequestWaveInfo : SagaRequest {
	public class WaveResult {
		public MonsterList Monsters;
	}

	public WaveResult Result;
	string waveId;

	public static RequestWaveInfo New(string playerId, string questId, string encounterId, int floorIndex, int waveIndex, RequestFinishedDelegate finished, RequestStartedDelegate started = null) {
		return begin(new RequestWaveInfo { waveId = string.Join("/", questId, encounterId, floorIndex, waveIndex) }, finished, started);
	}

	public override void send() {
		Cloud.storageService.FindDocumentById("game_db", "waves", waveId, this);
	}

	public override void receive() {
		Result = fromJson<WaveResult>(firstDocument());
	}
}
