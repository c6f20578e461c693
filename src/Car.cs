/*
 * Central per-car component that links the drivetrain, nitro, wheels and materials and holds hit
 * points, damage rules, camera shake and first-person view setup. Init must run first, because it
 * caches the sibling components that LoadParams, Explode, Stop and the other methods use. Damage
 * reaches GameController.CarDestroyed once hit points hit zero. Stop and Resume pause and restore
 * the rigidbody through savedVelocity.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
	Drivetrain dt;
	Nitro nitro;
	Wheels wheels;
	CarMaterials carMaterials;

	public int id;
	CarData data;
	public bool isPlayer;
	bool aiDamageEnabled;

	public int maxHitPoints = 10;
	public int hitPoints;

	public bool skidsEnabled;
	public bool canReceiveDamage = true;

	public Transform cameraLookPoint;

	[Header("Other")]
	public Object steeringWheelPrefab;
	public float steeringWheelHeight;
	public Transform fppCameraAnchor;
	public bool hasReceivedAnyDamage;

	[Header("Models")]
	public Transform driverModel;
	public Transform vehModel;
	public Transform steeringWheelModel;

	Vector3 savedVelocity;

	#region Properties
	public CarData Data { get { return data; } }
	#endregion

	#region Public Methods

	/// <summary>
	/// Player cars are named "CarPlayer" with no id, while AI car 3 becomes "CarAI3" plus the
	/// player name in brackets, because the ternary is parenthesized before the suffix is appended.
	/// Skid marks are turned on only for the player.
	/// </summary>
	public void Init(int id, bool isPlayer, string playerName)
	{
		dt = GetComponent<Drivetrain>();
		nitro = GetComponent<Nitro>();
		wheels = GetComponent<Wheels>();
		carMaterials = GetComponent<CarMaterials>();

		this.id = id;
		this.isPlayer = isPlayer;
		name = (isPlayer ? "CarPlayer" : "CarAI" + id) + " (" + playerName + ")";
		hitPoints = maxHitPoints;

		dt.Init();

		if(isPlayer)
			dt.ApplyPlayerMassHack();

		wheels.ToggleSkids(isPlayer);
	}

	/// <summary>
	/// currentHitPoints is copied without clamping to the new maximum. carMaterials is optional,
	/// but dt and nitro must have been cached by Init.
	/// </summary>
	public void LoadParams(CarParams carParams)
	{
		hitPoints = carParams.currentHitPoints;
		maxHitPoints = carParams.hitPoints;

		if (carMaterials)
		{
			carMaterials.SetMainColor(carParams.color);
			carMaterials.SetDecalColor(carParams.decalColor);
			carMaterials.SetDecalTexture(carParams.decal);
		}

		dt.LoadParams(carParams, carParams.data.extraVars, isPlayer);
		nitro.LoadParams(carParams);
		data = carParams.data;
	}

	public void WallHit(float angle, float speed)
	{
		float angleAbs = Mathf.Abs(angle);
		if (angleAbs > 3)
		{
			// Angles between 3 and 5 still shake, because the clamp lifts them to 5. For example,
			// angle 7 (or -7) at speed 30 gives 0.7 * 1.0 = 0.7.
			float factor = ((Mathf.Clamp(angleAbs, 5, 10) / 10.0f) * (Mathf.Clamp(speed, 5, 20) / 20.0f));
			FollowCamera.instance.ShakeForTarget(id, factor);
		}
	}

	public void CarLanded(float timeAirborne)
	{
		FollowCamera.instance.ShakeForTarget(id, Mathf.Clamp(timeAirborne, 0.1f, 2.0f) * 0.5f);
	}

	public void CollidedWithSomething(float magnitude)
	{
		FollowCamera.instance.ShakeForTarget(id, Mathf.Clamp(magnitude, 0.0f, 30.0f));
	}

	/// <summary>
	/// Once hitPoints reaches 0 every later call returns early, so CarDestroyed fires only once per
	/// life. hasReceivedAnyDamage is set even when no points are subtracted, for example track
	/// damage to an AI car outside its damage window.
	/// </summary>
	public void HitReceived(int damage, DamageSource source)
	{
		if (hitPoints <= 0 || !canReceiveDamage)
			return;

		hasReceivedAnyDamage = true;

		if (isPlayer || source == DamageSource.Car || aiDamageEnabled)
			hitPoints -= damage;

		if (hitPoints <= 0)
		{
			hitPoints = 0;
			GameController.instance.CarDestroyed(this);
		}
	}

	/// <summary>
	/// Opens a window during which AI cars also lose points to non-car sources, closed by
	/// DisableDamageForAI scheduled 2 seconds later through Reinvoke. Player cars are unaffected,
	/// since they always take damage.
	/// </summary>
	public void EnableDamageForAI()
	{
		if(!isPlayer)
		{
			aiDamageEnabled = true;
			this.Reinvoke(DisableDamageForAI, 2.0f);
		}
	}

	public void DisableDamageForAI()
	{
		aiDamageEnabled = false;
	}

	public void MakeReadyForFPPMode()
	{
		if (!steeringWheelModel)
			SpawnDashboard(steeringWheelPrefab);
	}

	public void ToggleFPPMode(bool active)
	{
		if (driverModel)
			driverModel.gameObject.SetActive(!active);

		if (vehModel)
			vehModel.gameObject.SetActive(!active);

		// FPP
		if (steeringWheelModel)
			steeringWheelModel.gameObject.SetActive(active);
	}

	/// <summary>
	/// The product is truncated to an int, so 0.25 with maxHitPoints 10 adds 2 rather than 2.5, and
	/// the result is capped at the maximum.
	/// </summary>
	public void HealPerc(float percentage)
	{
		hitPoints += (int)(percentage * maxHitPoints);
		if (hitPoints > maxHitPoints)
			hitPoints = maxHitPoints;
	}

	public void HealPoints(int points)
	{
		hitPoints += points;
		if (hitPoints > maxHitPoints)
			hitPoints = maxHitPoints;
	}

	public void Heal()
	{
		hitPoints = maxHitPoints;
	}

	public void RefillNitro(int tanks)
	{
		nitro.RefillTanks(tanks);
	}

	public void TogglePlayerControlled()
	{
		TogglePlayerControlled(!isPlayer);
	}

	/// <summary>
	/// The condition is true only when the requested state differs from the current one, so
	/// repeated calls with the same value never reach the drivetrain.
	/// </summary>
	public void TogglePlayerControlled(bool shouldBePlayer)
	{
		if(shouldBePlayer && !isPlayer || !shouldBePlayer && isPlayer)
		{
			dt.TogglePlayer(shouldBePlayer);
			isPlayer = shouldBePlayer;
		}
	}

	public void ToggleInput(bool enable)
	{
		dt.ToggleController(enable);
	}

	public void ToggleForceStop(bool enable)
	{
		dt.forcedStop = enable;
	}

	public void ResetMe()
	{
		if (GameController.instance)
			GameController.instance.ResetCar(this.id);
	}

	public void Reset(Transform point, bool withSpeed = true, bool keepSpeed = false)
	{
		dt.Reset(point, withSpeed, keepSpeed);
	}

	public string GetDebugString()
	{
		return hitPoints + "/" + maxHitPoints;
	}

	/// <summary>
	/// ForceMode.VelocityChange ignores the body's mass, and the explosion is centred on the car's
	/// own position with upward modifier 2. The drivetrain is disabled first so it no longer drives
	/// the body.
	/// </summary>
	public void Explode()
	{
		dt.enabled = false;

		Rigidbody r = rigidbody;
		r.AddExplosionForce(3, transform.position, 0f, 2, ForceMode.VelocityChange);
		r.useGravity = true;
	}

	/// <summary>
	/// Expects Stop to have run earlier; otherwise savedVelocity still holds its default of zero.
	/// </summary>
	public void Resume()
	{
		rigidbody.isKinematic = false;
		rigidbody.velocity = savedVelocity;
		dt.enabled = true;
	}

	public void Stop()
	{
		// The velocity is read before the body turns kinematic, and Resume restores it.
		savedVelocity = rigidbody.velocity;
		rigidbody.isKinematic = true;
		dt.enabled = false;
	}

	#endregion

	#region Private Methods
	/// <summary>
	/// Instantiates the dashboard as a child of the car at steeringWheelHeight. If a steering wheel
	/// model already exists, it is destroyed and the dashboard takes its local position and sibling
	/// index. The prefab must carry a Dashboard and an Animator, and the car must have a
	/// CarAnimation to receive them. The result is left inactive until ToggleFPPMode shows it.
	/// </summary>
	void SpawnDashboard(Object prefab)
	{
		// Instantiate
		GameObject go = Instantiate(prefab) as GameObject;
		Dashboard dashboard = go.GetComponent<Dashboard>();

		go.transform.parent = transform;
		go.transform.ResetLocal();
		go.transform.SetLocalPositionY(steeringWheelHeight);

		if (steeringWheelModel)
		{
			Vector3 pos = steeringWheelModel.localPosition;
			int siblingIndex = steeringWheelModel.GetSiblingIndex();
			DestroyImmediate(steeringWheelModel.gameObject);
			go.transform.localPosition = pos;
			go.transform.SetSiblingIndex(siblingIndex);
		}

		steeringWheelModel = go.transform;
		fppCameraAnchor = dashboard.fppCamSpot;

		CarAnimation carAnim = GetComponent<CarAnimation>();
		carAnim.fppAnim = go.GetComponent<Animator>();
		carAnim.fppAuxAnim = dashboard.camSpotAnim;
		dashboard.dt = dt;

		go.SetActive(false);
	}
	#endregion

	public enum DamageSource { Track, Car, ObstacleCar }
}
