/*
 * Owns the scene's single baseball and switches it between pitched, thrown, hit, caught and hidden
 * states. Initialize must run first: it finds the ball's child objects and physics component,
 * which every later call uses. Pitches follow a spline: BuildSplinePoint shapes it, then
 * UpdateBallLocation moves the ball along it by elapsed time. Throws and hits are handed to
 * BallPhysics, which FixedUpdate advances each physics step. Every state change goes through
 * SetBallType, which reparents the ball, resets its scale and toggles the trail, shadow, landing
 * indicator and spin animation.
 */
using UnityEngine;

public class BallManager
{
	public GameObject ballObject { get; private set; }
	/// <summary>
	/// Parent the ball had at startup, so SetParent can return it there after a catch.
	/// </summary>
	private GameObject ballParent;
	public GameObject ballShadow { get; private set; }
	public Animation ballAnimation { get; private set; }
	public BallPhysics ballPhysics { get; private set; }
	public BallType ballType { get; private set; }

	/// <summary>
	/// Projector child that marks where a hit ball is over the ground.
	/// </summary>
	private GameObject ballIndicator { get; set; }
	public GameObject ballTrail { get; private set; }
	public Spline splineBall { get; private set; }
	public Vector2 splineZeroPos { get; private set; }
	public float pitchRatio { get; private set; }
	public float pitchTiming { get; private set; }

	public float throwDistance { get; private set; }
	public Transform catchPlayerTransfrom { get; private set; }

	public void Initialize()
	{
		ballObject = GameObject.Find("BaseBall");
		if (ballObject == null)
			return;

		// A ball at the scene root leaves ballParent null, and SetParent then keeps it unparented.
		if(ballObject.transform.parent != null)
			ballParent = ballObject.transform.parent.gameObject;
		ballTrail = ballObject.transform.Find("Eff_Trail_1").gameObject;
		ballTrail.SetActive(false);
		ballShadow = ballObject.transform.Find("SHProjector").gameObject;
		ballAnimation = ballObject.transform.GetComponentInChildren<Animation>();

		ballIndicator = ballObject.transform.Find("BallPos").gameObject;

		ballPhysics = ballObject.GetComponent<BallPhysics>();
		ballPhysics.Initialize();

		// The child lookups above must come first, because SetBallType switches the trail and
		// indicator on or off.
		SetBallType(BallType.None);

		splineBall = new Spline();

		throwDistance = DefaultCommonTBL.GetData(DefaultCommonData.Pitching_Distance);
	}

	public void SetReportCallBack(BallReportCallBack callback)
	{
		if (null != ballPhysics)
		{
			ballPhysics.SetReportFunction(callback);
		}
	}

	public void Update()
	{
		if (ballType == BallType.HitBall)
		{
			// The indicator is only moved once the physics live time has reached its action time,
			// and it is hidden once the ball has impacted.
			if (ballPhysics.GetLiveTime() >= ballPhysics.GetActionTime())
			{
				if (ballIndicator.activeSelf)
				{
					if (ballPhysics.IsImpacted() == false)
						UpdateBallIndicator();
					else
						ballIndicator.SetActive(false);
				}
			}
		}

		// MakeThrowBall and MakeDirectionalThrowBall set destroyTime to -1, so a throw is only
		// removed after SetDestroyTime supplies a positive limit.
		if(ballType == BallType.ThrowBall && destroyTime > 0.0f && ballPhysics.GetActionTime() > destroyTime)
		{
			DestroyBall();
		}
	}

	public void FixedUpdate(float deltaTime)
	{
		if (ballPhysics != null)
			ballPhysics.UpdatePosition(deltaTime);
	}

	public void DestroyBall()
	{
		SetBallType(BallType.None);
	}

	public void UpdateBallLocation(float time, float ballSpeed)
	{
		// Once pitchRatio reaches 1 the ball stays at the spline's end. For example, time 0.25
		// with ballSpeed 0.5 gives ratio 0.5, the spline's midpoint.
		if (BallType.PitchBall == ballType && pitchRatio < 1.0f)
		{
			pitchTiming = time;
			pitchRatio = time / ballSpeed;
			Vector3 splinePos = splineBall.FindPosition(pitchRatio);
			ballObject.transform.position = splinePos;
		}
	}

	private void UpdateBallIndicator()
	{
		Vector3 ballpos = ballObject.transform.position;
		// Height is capped at 50 and mapped to projector size. A ball at y 25 gives Lerp(0.5, 8,
		// 0.5) = 4.25, and Lerp clamps t, so heights at or below 0 give 0.5.
		if (ballpos.y > 50.0f)
			ballpos.y = 50.0f;
		ballIndicator.GetComponent<Projector>().orthographicSize = Mathf.Lerp(0.5f, 8.0f, ballpos.y / 50.0f);
		// The indicator itself is always placed at height 5 under the ball's x and z.
		ballpos.y = 5.0f;
		ballIndicator.transform.position = ballpos;
	}

	public void Reset()
	{
		SetBallType(BallType.None);
		ballObject.transform.position = Vector3.zero;
		ballPhysics.Initialize();
	}

	public void ResetPhysics()
	{
		ballPhysics.Initialize();
	}

	public void SetThrowDistance(float dist)
	{
		throwDistance = dist;
		// The spline's throw ratio is the distance over the configured throw distance. If both
		// were 18, the ratio would be 1.
		splineBall.SetThrowRatio(throwDistance / GameConfigTBL.GetData(GameConfigType.ThrowDistance));
	}

	public Vector3 GetBallPos() { return ballObject.transform.position; }

	/// <summary>
	/// Each change clears the catcher transform and reparents the ball, and SetParent resets
	/// localScale to one. The multipliers below therefore give an exact scale, such as 1.2 for a
	/// pitch, and do not compound.
	/// </summary>
	public void SetBallType(BallType type, GameObject parent = null)
	{
		ballType = type;
		catchPlayerTransfrom = null;
		if (parent == null)
			SetParent(ballParent);
		else
			SetParent(parent);

		switch (ballType)
		{
			case BallType.PitchBall:
				ballTrail.SetActive(false);
				ballObject.SetActive(true);
				ballShadow.SetActive(true);
				ballIndicator.SetActive(false);
				ballAnimation.Play();
				ballObject.transform.localScale *= 1.2f;
				break;
			case BallType.ThrowBall:
				ballTrail.SetActive(true);
				ballObject.SetActive(true);
				ballShadow.SetActive(true);
				ballIndicator.SetActive(false);
				ballAnimation.Play();
				ballObject.transform.localScale *= 1.3f;
				break;
			case BallType.DirectionThrowBall:
				ballTrail.SetActive(false);
				ballObject.SetActive(true);
				ballShadow.SetActive(true);
				ballIndicator.SetActive(false);
				ballAnimation.Play();
				break;
			case BallType.HitBall:
				ballTrail.SetActive(true);
				ballObject.SetActive(true);
				ballShadow.SetActive(true);
				ballIndicator.SetActive(true);
				ballAnimation.Play();
				ballObject.transform.localScale *= 1.3f;
				break;
			case BallType.CatchBall:
				ballTrail.SetActive(false);
				ballPhysics.Initialize();
				ballObject.SetActive(true);
				ballShadow.SetActive(false);
				ballIndicator.SetActive(false);
				ballAnimation.Stop();
				ballObject.transform.localScale *= 0.8f;
				break;
			// The shadow is not switched off here, but it is a child of the ball, so deactivating
			// the ball hides it as well.
			case BallType.None:
				ballTrail.SetActive(false);
				ballObject.SetActive(false);
				ballIndicator.SetActive(false);
				break;
		}
	}

	public void OnHit(Vector3 hitPos)
	{
		SetBallType(BallType.HitBall);
		ballObject.transform.position = hitPos;
	}

	/// <summary>
	/// Every hit uses the new air resistance model and a mass of 0.145, and LRValue sets both the
	/// horizontal angle and the yaw rotation.
	/// </summary>
	public void MakeHitBall(Vector3 Pos, float LHValue, float LRValue, float hitForce, bool bSlice = false, float fSliceAngle = 0.0f, float fSlicePoint = 0.0f)
	{
		ballPhysics.NEW_AIR_RESIST = true;

		ballPhysics.Initialize();
		ballPhysics.SetLRDegree(LRValue);
		ballPhysics.SetRotation(Quaternion.Euler(0f, LRValue, 0f));
		ballPhysics.SetMass(0.145f);
		ballPhysics.SetLHDegree(LHValue);
		ballPhysics.SetStartPos(Pos);
		ballPhysics.SetSlice(bSlice, fSliceAngle, fSlicePoint);

		bool result = false;
		// While AddForce rejects the launch, the vertical angle rises by one degree. A start of 10
		// rejected at 10 and 11 launches at 12.
		while (result == false)
		{
			result = ballPhysics.AddForce(hitForce, false, false);
			if (result == false)
			{
				LHValue++;
				ballPhysics.SetLHDegree(LHValue);
			}
		}

		// The trail is cleared after setup, so it starts with no segments left from before.
		var emitter = ballTrail.GetComponent<TrailRenderer>();
		emitter.Clear();
	}

	/// <summary>
	/// Pitch points are blended between each BallData minimum and maximum by fRatio. The spline is
	/// placed twice: once with no offset to measure where it starts, then shifted by the gap from
	/// beginPos so that position 0 lands on beginPos.
	/// </summary>
	public Spline BuildSplinePoint(GameObject goBall, float throwDist, BallData ballData, float fRatio, Vector3 beginPos, Vector3 endPos)
	{
		// Resetting the ratio lets UpdateBallLocation move the ball along the new spline.
		pitchRatio = 0.0f;
		pitchTiming = 0.0f;
		int SPNum = ballData.count;
		Vector3[] splinepoints = new Vector3[SPNum];

		for (int i = 0; i < SPNum; i++)
		{
			splinepoints[i] = Vector3.Lerp(ballData.SPMin[i], ballData.SPMax[i], fRatio);
		}

		splineBall.Initialize(SPNum, splinepoints);
		splineBall.SetRatio(fRatio);
		splineBall.SetApplyRotate(true);

		goBall.transform.position = new Vector3(0f, 0.8f, throwDist);
		goBall.transform.LookAt(endPos);

		splineBall.SetStartPos(new Vector3(0f, 0f, beginPos.z));
		splineBall.SetRotation(goBall.transform.rotation);

		float zeroPosTimeApplyFixedRatio  = ballData.GetZeroPosTime(fRatio);
		Vector3 startPosition             = splineBall.FindPosition(0.0f);
		Vector3 ballGab                   = beginPos - startPosition;

		goBall.transform.position = new Vector3(ballGab.x, 0.8f + ballGab.y, throwDist);
		goBall.transform.LookAt(endPos);

		splineBall.SetStartPos(new Vector3(ballGab.x, ballGab.y, beginPos.z + ballGab.z));
		splineBall.SetRotation(goBall.transform.rotation);

		// Keeps only x and y of the point at BallData's zero-position time for fRatio.
		splineZeroPos = (Vector2)splineBall.FindPosition(zeroPosTimeApplyFixedRatio);
		// The ball starts 5% of the way along the spline, not at its first point.
		goBall.transform.position = splineBall.FindPosition(0.05f);

		return splineBall;
	}
	public Spline BuildSplinePoint(BallData ballData, float fRatio, Vector3 beginPos, Vector3 endPos, bool bAI)
	{
		SetBallType(BallType.PitchBall);
		BuildSplinePoint(ballObject, throwDistance, ballData, fRatio, beginPos, endPos);

		return splineBall;
	}
	/// <summary>
	/// A temporary object takes the placement, so the spline is rebuilt without moving the real
	/// ball.
	/// </summary>
	public Spline BuildSplinePoint_Sample(BallData ballData, float fRatio, Vector3 beginPos, Vector3 endPos)
	{
		GameObject ballSample = new GameObject();
		BuildSplinePoint(ballSample, throwDistance, ballData, fRatio, beginPos, endPos);
		UnityEngine.Object.Destroy(ballSample);

		return splineBall;
	}
	/// <summary>
	/// Unlike the other builders, the throw distance here is 0.
	/// </summary>
	public Spline BuildSplinePoint_Tool(BallData ballData, float fRatio, Vector3 beginPos, Vector3 endPos, bool CRSpline)
	{
		SetBallType(BallType.PitchBall);
		BuildSplinePoint(ballObject, 0.0f, ballData, fRatio, beginPos, endPos);
		splineBall.isTool = CRSpline;

		return splineBall;
	}

	/// <summary>
	/// The ball becomes a child of go at its local origin. The camera follows the catcher only when
	/// a catcher transform is given.
	/// </summary>
	public void CatchTheBall(GameObject go, Transform catchPTransfrom = null)
	{
		SetBallType(BallType.CatchBall, go);
		catchPlayerTransfrom = catchPTransfrom;

		if (null != catchPTransfrom)
		{
			Match.GameCamera.Inst.SetTarget(catchPTransfrom.gameObject);
		}
	}

	private void SetParent(GameObject go)
	{
		// A null target falls back to the startup parent, or to the scene root if there was none.
		if (go == null)
		{
			if(ballParent == null)
				ballObject.transform.parent = null;
			else
				ballObject.transform.parent = ballParent.transform;
		}
		else
		{
			ballObject.transform.parent = go.transform;
			ballObject.transform.localPosition = Vector3.zero;
		}
		ballObject.transform.localScale = Vector3.one;
		ballObject.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Trail clearing and the destroyTime reset come before the type change. The retry loop raises
	/// the vertical angle by one degree per rejection, as with a hit.
	/// </summary>
	public void MakeThrowBall(Vector3 Pos, Vector3 dir, float LHValue, float speed, bool AirResist = true)
	{
		var emitter = ballTrail.GetComponent<TrailRenderer>();
		emitter.Clear();

		destroyTime = -1.0f;

		SetBallType(BallType.ThrowBall, ballParent);

		ballObject.transform.position = Pos;

		ballPhysics.NEW_AIR_RESIST = AirResist;
		ballPhysics.Initialize();
		ballPhysics.SetRotation(Quaternion.LookRotation(dir));
		ballPhysics.SetMass(0.145f);
		ballPhysics.SetLHDegree(LHValue);
		ballPhysics.SetStartPos(Pos);

		bool result = false;
		while (result == false)
		{
			result = ballPhysics.AddForce(speed, true, true);
			if (result == false)
			{
				LHValue++;
				ballPhysics.SetLHDegree(LHValue);
			}
		}
	}

	/// <summary>
	/// Same as MakeThrowBall except for the DirectionThrowBall state, no trail and no new air
	/// resistance.
	/// </summary>
	public void MakeDirectionalThrowBall(Vector3 Pos, Vector3 dir, float LHValue, float speed)
	{
		var emitter = ballTrail.GetComponent<TrailRenderer>();
		emitter.Clear();

		destroyTime = -1.0f;

		SetBallType(BallType.DirectionThrowBall, ballParent);

		ballObject.transform.position = Pos;

		ballPhysics.NEW_AIR_RESIST = false;
		ballPhysics.Initialize();
		ballPhysics.SetRotation(Quaternion.LookRotation(dir));
		ballPhysics.SetMass(0.145f);
		ballPhysics.SetLHDegree(LHValue);
		ballPhysics.SetStartPos(Pos);

		bool result = false;
		while (result == false)
		{
			result = ballPhysics.AddForce(speed, true, true);
			if (result == false)
			{
				LHValue++;
				ballPhysics.SetLHDegree(LHValue);
			}
		}
	}

	/// <summary>
	/// A value of 0 or below turns off the automatic removal of a thrown ball in Update.
	/// </summary>
	float destroyTime = 0.0f;

	public void OnDrawGizmos()
	{
		if(splineBall != null)
            splineBall.OnDrawGizmos();
	}

	public void SetDestroyTime(float fTime)
	{
		destroyTime = fTime;
	}

	int curTrail = 0;
}
