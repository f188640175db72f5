/*
 * On each status-bar result, compares the running client version with the one last stored in
 * UserPrefs. When the client has moved up from a stored version at or below 11247, it marks a
 * fixed set of unlock achievements as unlocked and animated, then stores the current version.
 * Accounts registered before the cutoff with no stored version are first seeded as 11247 so they
 * get this grant.
 */
using UnityEngine;
using AE;

public class VersionChangesChecker
{
	/// <summary>
	/// Created lazily by Instance; the private constructor leaves that getter as the only way to
	/// obtain an object.
	/// </summary>
	static VersionChangesChecker instance;

	/// <summary>
	/// Registration times in milliseconds below this value mark accounts that get seeded as version
	/// 11247.
	/// </summary>
	long regDateBeforeAchievementsMilis = 1444459987000; //=> 10/10/2015 06:53:07 AM (GMT) +00:00

	VersionChangesChecker() {}

	public static VersionChangesChecker Instance
	{
		get
		{
			if (null == instance) 
			{
				instance = new VersionChangesChecker();
			}
			return instance;
		}
	}

	/// <summary>
	/// Seeding must run before prevVersion is read; otherwise an old account with no key would get
	/// prevVersion equal to currVersion and no grant.
	/// </summary>
	public void Check(RequestStatusBarInfo.RequestStatusBarInfoResult Info)
	{
		// law profiles, achievements unlocked before registerDateMilis
		if (Info.registerDateMilis < regDateBeforeAchievementsMilis 
			&& !UserPrefs.HasKey(UserPrefsKey.key_last_version_checked)) 
		{
			// v11247 is version of client before achievements were implemented
			Utils.print("Version is 11247. old one!");
			UserPrefs.SetLongWithKey(UserPrefsKey.key_last_version_checked, 11247);
		}

		var v = PlayerInfo.sharedInstance.ClientVersion;
		// Minor and build take two digits each, e.g. 1.12.47 gives 11247 and 1.13.5 gives 11305,
		// then compared as plain numbers.
		long currVersion = v.Major * 10000L + v.Minor * 100 + v.Build;
		// Without a stored key nothing is granted or written, so the key stays absent until an
		// actual upgrade.
		long prevVersion = UserPrefs.HasKey(UserPrefsKey.key_last_version_checked) ? UserPrefs.GetLongByKey(UserPrefsKey.key_last_version_checked) : currVersion;

		Utils.printFormat("VersionChangesChecker.version [{0}] => [{1}]", prevVersion, currVersion);
		
		// Example: stored 11247 and client 1.13.5 gives 11305 > 11247, so the grant runs; an equal
		// or lower version does nothing.
		if (currVersion > prevVersion)
		{
			if (prevVersion <= 11247) 
			{
				AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockBattleFastSpeed);
				AchievementsManager.Instance.MarkAsAnimated(AchievementIndex.UnlockBattleFastSpeed);

				AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockLottery);
				AchievementsManager.Instance.MarkAsAnimated(AchievementIndex.UnlockLottery);

				AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockMercenaries);
				AchievementsManager.Instance.MarkAsAnimated(AchievementIndex.UnlockMercenaries);

				AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockTavern);
				AchievementsManager.Instance.MarkAsAnimated(AchievementIndex.UnlockTavern);

				AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockTemple);
				AchievementsManager.Instance.MarkAsAnimated(AchievementIndex.UnlockTemple);

				AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockTraining);
				AchievementsManager.Instance.MarkAsAnimated(AchievementIndex.UnlockTraining);

				AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockVault);
				AchievementsManager.Instance.MarkAsAnimated(AchievementIndex.UnlockVault);

				AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockBattleFastSpeed);
			}

			// Later calls compare against this stored value.
			UserPrefs.SetLongWithKey(UserPrefsKey.key_last_version_checked, currVersion);
		}
	}
}
