/*
 * Creates one AudioSource per sound on its own GameObject and publishes each through a static
 * field, so other scripts can play a sound as SoundScript.Name.Play() without holding a reference.
 * Each source gets its clip from the matching inspector field, with playOnAwake off, so nothing
 * sounds until a caller plays it. Because the fields are static, a second SoundScript's Awake
 * would repoint every field to its own sources.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour {
	
	public static AudioSource CrashOne = null;//Создаем обьект - колизия автомобиля#1
	public AudioClip CrashOneClip;
	
	public static AudioSource CrashTwo;//Создаем обьект - колизия автомобиля#2
	public AudioClip CrashTwoClip;
	
	public static AudioSource StartEngine;//Создаем обьект - запуск двигателя
	public AudioClip StartEngineClip;
	
	public static AudioSource NitroEngine;//Создаем обьект - включение нитро
	public AudioClip NitroEngineClip;
	
	public static AudioSource NitroLoopEngine;//Создаем обьект - эффект нитро
	public AudioClip NitroLoopEngineClip;
	
	public static AudioSource KeyEngine;//Создаем обьект - включение ключа
	public AudioClip KeyEngineClip;

	public static AudioSource PickUp;//Создаем обьект - бонус нитро
	public AudioClip PickUpClip;
	
	public static AudioSource Peep;
	public AudioClip PeepClip;
	
	public static AudioSource one;
	public AudioClip oneClip;
	
	public static AudioSource two;
	public AudioClip twoClip;	
	
	public static AudioSource three;
	public AudioClip threeClip;
	
	public static AudioSource go;
	public AudioClip goClip;	
	
	/// <summary>
	/// Until Awake runs the static fields hold no sources, and a Play call on them would throw a
	/// NullReferenceException.
	/// </summary>
	void Awake () {	
		// Every source lives on this same GameObject, so destroying it silences and removes all of
		// them together.
		CrashOne = gameObject.AddComponent("AudioSource") as AudioSource;//Добавляем Crash
		CrashOne.loop = false;
		CrashOne.playOnAwake = false;
		// Only the two crash sounds and the nitro loop are halved in volume; the others keep the
		// AudioSource default of 1.
		CrashOne.volume = 0.5f;
		CrashOne.clip = CrashOneClip;
		
		CrashTwo = gameObject.AddComponent("AudioSource") as AudioSource;//Добавляем Crash
		CrashTwo.loop = false;
		CrashTwo.playOnAwake = false;
		CrashTwo.volume = 0.5f;
		CrashTwo.clip = CrashTwoClip;
		
		StartEngine = gameObject.AddComponent("AudioSource") as AudioSource;
		StartEngine.loop = false;
		StartEngine.playOnAwake = false;
		StartEngine.clip = StartEngineClip;	
		
		NitroEngine = gameObject.AddComponent("AudioSource") as AudioSource;//Добавляем NitroЕ
		NitroEngine.loop = false;
		NitroEngine.playOnAwake = false;
		NitroEngine.clip = NitroEngineClip;	
		
		NitroLoopEngine = gameObject.AddComponent("AudioSource") as AudioSource;//Эфект Нитро
		// The nitro effect is the only looping source, so once played it keeps sounding until a
		// caller stops it.
		NitroLoopEngine.loop = true;
		NitroLoopEngine.playOnAwake = false;
		NitroLoopEngine.volume = 0.5f;
		NitroLoopEngine.clip = NitroLoopEngineClip;	
		
		KeyEngine = gameObject.AddComponent("AudioSource") as AudioSource;//Добавляем Кей
		KeyEngine.loop = false;
		KeyEngine.playOnAwake = false;
		KeyEngine.clip = KeyEngineClip;
		
		PickUp = gameObject.AddComponent("AudioSource") as AudioSource;//Добавляем PickUp
		PickUp.loop = false;
		PickUp.playOnAwake = false;
		PickUp.clip = PickUpClip;
		
		Peep = gameObject.AddComponent("AudioSource") as AudioSource;//Добавляем Мессадж
		Peep.loop = false;
		Peep.playOnAwake = false;
		Peep.clip = PeepClip;
		
		one = gameObject.AddComponent("AudioSource") as AudioSource;//Добавляем Мессадж
		one.loop = false;
		one.playOnAwake = false;
		one.clip = oneClip;
		
		two = gameObject.AddComponent("AudioSource") as AudioSource;//Добавляем Мессадж
		two.loop = false;
		two.playOnAwake = false;
		two.clip = twoClip;
		
		three = gameObject.AddComponent("AudioSource") as AudioSource;//Добавляем Мессадж
		three.loop = false;
		three.playOnAwake = false;
		three.clip = threeClip;
		
		go = gameObject.AddComponent("AudioSource") as AudioSource;//Добавляем Мессадж
		go.loop = false;
		go.playOnAwake = false;
		go.clip = goClip;
	}
	void Update () {
		
		
	}
}
