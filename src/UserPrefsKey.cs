/// <summary>
/// The keys of the player's stored preferences.
/// </summary>
public enum UserPrefsKey {
	key_bs_anim_did_full_time,
	key_bs_tut_passed,
	key_dungeon_teleported_id,
	key_dungeon_timer_ended,
	key_last_known_quests,
	key_last_version_checked,
	key_map_current_quest_id,
	key_map_last_quest_id,
	key_map_open_region,
	key_map_scrollcam_last_pos,
	key_stamina_set_first_time,
	key_started_quest_id
}
