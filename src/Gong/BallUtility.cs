/*
 * Decides whether a batted ball is foul from the trajectory BallPhysics predicts. It picks one
 * point on that path and calls the ball fair only when the point lies strictly inside the wedge
 * |x| < z.
 */
using UnityEngine;
using Gong.Mechanism;
namespace Gong
{
    public class BallUtility
    {
        public BallUtility()
        {}


        public static bool CheckFoulBall(  BallPhysics ball, int checkBoundIdx = -1)
        {
            // A missing ball logs an error and counts as fair.
            if( null == ball )
            {
                Log.Error("[BALL]", "ball is't exist!");
                return false;
            }

            Vector3 pos = ball.GetImpactPosition(0); // first impact
            if( pos.z < 0.0f)
                return true;

            int fenceIdx = 0;
            if( ball.IsOverFence(out fenceIdx) )
            {
                // Clearing fence 0 is fair at once. Any other fence index still goes through the
                // point check below.
                if( 0 == fenceIdx )
                    return false;
            }

            
            float fLocalTime = 0f; int bounceIdx = 0; Vector3 targetPos = Vector3.zero;
            // A non-negative checkBoundIdx tests that impact directly. Otherwise the code uses the
            // moment the ball reaches the distance to first base: the bounce impact if it has
            // bounced by then, else its position at that moment. If that time is not positive, it
            // uses the position at the end of the ball's live time.
            if( 0 <= checkBoundIdx )
            {
                targetPos = ball.GetImpactPosition(checkBoundIdx);                
            }
            else
            {
                //짦은 벽을 넘었는지 체크                        
                fLocalTime = ball.GetZPosTime( Utility.GetBasePos(MBaseType.Base1).magnitude);
                if( 0.0f < fLocalTime)
                {
                    if( ball.IsBounce(fLocalTime, out bounceIdx) )
                    {
                        targetPos = ball.GetImpactPosition(bounceIdx);
                    }
                    else
                    {
                        targetPos = ball.GetPosition(fLocalTime);
                    }
                }
                else
                {
                    targetPos = ball.GetPosition(ball.GetLiveTime());
                }
            }

            // Example: x=3, z=5 is fair, while x=-6, z=5 is foul. A point with |x| equal to z also
            // counts as foul.
            if( Mathf.Abs(targetPos.x) < targetPos.z)
            {
                return false;
            }

            return true;
        }        
    }

}
