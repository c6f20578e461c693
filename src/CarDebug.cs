/*
 * On-screen debug panel for one car at a time, showing hit points, nitro, ground contact and
 * drivetrain state, with buttons to repair, refill, toggle drift and wall avoidance, and to cycle
 * through cars. Init must run before SetFor, and SetFor before OnGUI draws, because OnGUI reads
 * the cached car and components.
 */
using UnityEngine;

public class CarDebug : MonoBehaviour 
{
	Drivetrain dt;
	Nitro nitro;
	Sensors sensors;
	Wheels wheels;
	Car car;
	CarController controller;

	public FollowCamera cam;

	Car[] cars;
	int currentCarIndex;

	string[] trigCntCar;

	void Start () 
	{
	}
	
	public void Init()
	{
		cars = GameController.instance.cars;

		trigCntCar = new string[cars.Length];
		for(int i = 0; i < trigCntCar.Length; ++i)
		{
			trigCntCar[i] = "0";
		}
	}

	/// <summary>
	/// Binds to cars[currentCarIndex], which the cycling buttons update before calling. Points the
	/// scene camera, follow camera, minimap and HUD at that car.
	/// </summary>
	public void SetFor(int index)
	{
		car = cars[currentCarIndex];
		dt = car.GetComponent<Drivetrain>();
		nitro = car.GetComponent<Nitro>();
		sensors = car.GetComponent<Sensors>();
		wheels = car.GetComponent<Wheels>();
		controller = car.GetComponent<CarController>();

		GetComponent<SceneViewCameraFollower>().SetTarget(car.transform);

		if (cam == null)
			cam = FollowCamera.instance;

		cam.SetTarget(car);

		if (MinimapCam.instance)
			MinimapCam.instance.SetTarget(car.transform);

		PlayerHUD.instance.SetTarget(car);
	}

	void OnGUI()
	{
		// HP
		float right = Screen.width - 100;

		GUI.Box(new Rect(right, 150, 100, 50), "HP: " + car.GetDebugString());

		if (GUI.Button(new Rect(right - 100, 150, 100, 50), "Repair"))
		{
			car.Heal();
		}

		GUI.Box(new Rect(right - 100, 0, 100, 50), controller.GetDebugString());

		// Nitro
		GUI.Box(new Rect(right, 100, 100, 50), "NITRO\n" + nitro.GetDebugString() + "\n" + nitro.on.ToYesNoString());

		if (GUI.Button(new Rect(right - 100, 100, 100, 50), "Refill\nNitro"))
		{
			nitro.Refill();
		}

		// Sensors
		GUI.Box(new Rect(right - 100, 50, 100, 50), "Ground:\n" + sensors.isNearGround.ToYesNoString() + "\nWheels:" + wheels.AnyOnGround().ToYesNoString());

		GUI.Box(new Rect(right, 0, 100, 50), dt.GetDebugString());

		if (GUI.Button(new Rect(right, 50, 100, 50), "DRIFT: " + dt.isDrifting.ToYesNoString()))
		{
			// Flips the forced-drift flag, then reapplies the drivetrain's current drift state.
			dt.forceDrift = !dt.forceDrift;
			dt.ToggleDrift(dt.isDrifting);
		}

		// Avoid walls
		if(GUI.Button(new Rect(right, 200, 100, 50), "AVOID WALLS:\n" + dt.avoidWalls.ToYesNoString()))
		{
			dt.avoidWalls = !dt.avoidWalls;
		}

		// Car cycling
		if(GUI.Button(new Rect(Screen.width/2 - 100, 0, 50, 50), "<"))
		{
			--currentCarIndex;
			// Stepping left from index 0 wraps to the last car, and stepping right from the last
			// car wraps to 0.
			if (currentCarIndex < 0)
				currentCarIndex = cars.Length - 1;

			SetFor(currentCarIndex);
		}

		GUI.Box(new Rect(Screen.width/2 - 50, 0, 100, 50), cars[currentCarIndex].name);

		if(GUI.Button(new Rect(Screen.width/2 + 50, 0, 50, 50), ">"))
		{
			++currentCarIndex;
			if (currentCarIndex > cars.Length - 1)
				currentCarIndex = 0;

			SetFor(currentCarIndex);
		}


		float startY = 10;

		for (int i = 0; i < cars.Length; ++i)
		{


			if (cars[i].GetComponent<AfterRestartCheck>() != null)
			{
				// The field is refreshed from trigCnt on every OnGUI pass before it is drawn, so
				// it shows the live count.
				trigCntCar[i] = cars[i].gameObject.GetComponent<AfterRestartCheck>().trigCnt.ToString();
				trigCntCar[i] = GUI.TextField(new Rect(10, startY + 20 * i, 100, 20), trigCntCar[i], 25);
			}
		}
	}
}
