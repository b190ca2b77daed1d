/*
 * Keeps the first KeySettings to wake as the shared Instance, and saves or loads its health and
 * level to playerInfo.dat under the persistent data path as raw binary: a 4-byte float, then a
 * 4-byte int. PlayerData only carries the values between the fields and the writer or reader. load
 * must read in the order save writes, and it does nothing when the file is absent.
 */
using UnityEngine;
using System.IO;

// Keystone Vars/Functions-- For variables that need to be accessed by more than one script
[System.Serializable]
class PlayerData
{
	public float health;
	public int level;
}


public class KeySettings : MonoBehaviour
{

	private static KeySettings _instance;

	public static KeySettings Instance { get { return _instance; } }

	public static string platform = "iOS";

	private int questionNumber;

	public string iOSAdmobBanner = "admob";  //phone
	public string androidAdmobBanner = "admob";  //phone
	public string iOSAdmobInterstitual = "admob";  //phone
	public string androidAdmobInterstitual = "admob";  //phone

	public float health;
	public int level;

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			// Any later copy removes its whole GameObject, so the first instance stays the one
			// that Instance returns.
			Destroy(gameObject);
		}
	}

	public void save()
	{
		// FileMode.Create overwrites an existing file, so each save replaces the previous values.
		FileStream file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Create);
		BinaryWriter writer = new BinaryWriter(file);

		PlayerData data = new PlayerData();
		data.health = health;
		data.level = level;

		writer.Write(data.health);
		writer.Write(data.level);
		writer.Close();
	}
	
	public void load()
	{
		if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
		{
			FileStream file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
			BinaryReader reader = new BinaryReader(file);
			PlayerData data = new PlayerData();
			data.health = reader.ReadSingle();
			data.level = reader.ReadInt32();
			reader.Close();

			health = data.health;
			level = data.level;
		}
	}
}
