using System.Linq;
using UnityEngine;


public class Radiator : MonoBehaviour
{
	public Pump m_pump;

	public Transform m_waterIn;
	public Transform m_waterOut;

	public float m_pipeRigidity;

	// priv
	WaterConnector[] m_connectors;


	public void Awake()
	{
		// Always four slots. Without a pump the entries stay null, so ConnectPump is only reached
		// through PostInstall's pump check.
		m_connectors = new WaterConnector[4];

		if (m_pump)
		{
			GetComponent<ComponentPC>().m_includesPipes = true;

			m_connectors[0] = m_waterIn.gameObject.AddComponent<WaterConnector>();
			m_connectors[1] = m_waterOut.gameObject.AddComponent<WaterConnector>();
			m_connectors[2] = m_pump.m_waterIn.gameObject.AddComponent<WaterConnector>();
			m_connectors[3] = m_pump.m_waterOut.gameObject.AddComponent<WaterConnector>();

			// Radiator-side connectors extend by half the rigidity; for example, 0.1 gives 0.05.
			// Pump-side connectors use a fixed value of about 0.02.
			m_connectors[0].m_extension = m_pipeRigidity * 0.5f;
			m_connectors[1].m_extension = m_pipeRigidity * 0.5f;
			m_connectors[2].m_extension = 0.020000001f;
			m_connectors[3].m_extension = 0.020000001f;
		}
	}


	public void ConnectPump()
	{
		PartDescPipe pipe = PartsDatabase.GetDesc("AIO_PIPE", null) as PartDescPipe;
		PartDesc connDesc = PartsDatabase.GetDesc("AIO_CONNECTOR", null);

		WaterConnector pointA = m_connectors[0];
		WaterConnector pointB = m_connectors[1];
		WaterConnector pumpIn = m_connectors[2];
		WaterConnector pumpOut = m_connectors[3];

		// tower may be null, in which case every pipe-pathing step is skipped.
		Case tower = GetComponentInParent<Case>();

		// block pipes so none crush with AIO
		if (tower)
		{
			tower.m_pipePathing.UpdateBlocking(tower);
			tower.m_pipePathing.BlockOutComponent(GetComponentInParent<ComponentPC>());
		}


		// determine which side is closer to the pump and as such should get the "tall" pipe
		bool aSideIsCloser = (pumpOut.transform.position - pointA.transform.position).sqrMagnitude < (pumpOut.transform.position - pointB.transform.position).sqrMagnitude;


		// The far-side pipe is created and blocked out of the pathing first, so the second pipe is
		// routed around it.
		var hingePipe = WaterPipe.Create(tower, transform, aSideIsCloser ? pointB : pointA, aSideIsCloser ? pumpIn : pumpOut, pipe, connDesc);

		if (tower)
		{
			tower.m_pipePathing.BlockOutPipe(hingePipe);
		}

		// connect the one closer to pump with "tall" pipe and the one further away from pump with short pipe
		WaterPipe.Create(tower, transform, aSideIsCloser ? pointA : pointB, aSideIsCloser ? pumpOut : pumpIn, pipe, connDesc);

		var comp = GetComponent<ComponentPC>();

		comp.RefreshRenderables();

		comp.m_hasDefaultPipes = true;
	}


	public void PostInstall()
	{
		if (m_pump)
		{
			ConnectPump();
		}
	}
}
