/*
 * Serializable inspector records: a level icon prefab with its maximum level, and a language key
 * with its text asset.
 */
using UnityEngine;

[System.Serializable]
public struct LevelIconData
{
	public LevelIcon iconPrefab;
	public int maxLevel;
}

[System.Serializable]
public struct LocalisationData
{
	public LocalizationLanguageKey language;
	public TextAsset file;
}
