/// <summary>
/// Shows a time span as an HH:MM:SS row of eight digit and separator sprites under one node. setup
/// must run before update, which indexes all eight sprites. update changes a digit sprite's
/// sequence only when its digit differs, and main and draw pass every sprite through.
/// </summary>
public class QuestDetailRaidBossTimer
{
	private const int FIRST_SERIAL_NUMBER = 28;
	private System.Collections.Generic.List<IRes_AnimeObject> m_timers = new System.Collections.Generic.List<IRes_AnimeObject>();

	public QuestDetailRaidBossTimer()
	{
	}

	public void update(System.TimeSpan time)
	{
		int[] array = new int[]
		{
			time.Seconds % 10,
			time.Seconds % 100 / 10,
			time.Minutes % 10,
			time.Minutes % 100 / 10,
			time.Hours % 10,
			time.Hours % 100 / 10
		};
		int num = 0;
		for (int i = 0; i < array.Length; i++)
		{
			// Sprites were created right to left: 0 and 1 are the seconds, 2 is a separator, 3 and
			// 4 are the minutes, 5 is a separator, and 6 and 7 are the hours. The step of 2 after
			// each odd i skips the separators.
			if (array[i] != this.m_timers[num].anim.GetSeqIndex())
			{
				// Digit d uses sequence 28 + d, and Clamp turns the negative digits of a negative
				// span into 0.
				this.m_timers[num].anim.ChangeSeq((short)(UnityEngine.Mathf.Clamp(array[i], 0, 9) + FIRST_SERIAL_NUMBER));
			}
			num += ((i & 1) == 1) ? 2 : 1;
		}
		// Hides the leading hour digit when it is 0. For example, 1:30:05 gives the digits
		// 5,0,0,3,1,0, so sprite 7 gets scale 0.
		this.m_timers[7].scale.x = ((array[array.Length - 1] == 0) ? 0 : 1);
	}

	public void setup(IRes_Object parent, IRes.Math.Vector3 position)
	{
		IRes_Object node = new IRes_Object(position, new IRes.Math.Vector3(1f, 1f, 1f), 0f);
		node.root = parent;
		System.Action<IRes.Math.Vector3, int> CreateSprite = delegate(IRes.Math.Vector3 _position, int _index)
		{
			IRes_AnimeObject iRes_AnimeObject = new IRes_AnimeObject(_position, new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", UnityEngine.Color.white, _index, 1f, true);
			iRes_AnimeObject.root = node;
			this.m_timers.Add(iRes_AnimeObject);
		};
		int positionX = 0;
		System.Action<int, int> createDigits = delegate(int _adjustment, int _intervel)
		{
			positionX -= _adjustment;
			for (int i = 0; i < 2; i++)
			{
				CreateSprite(new IRes.Math.Vector3((float)positionX, 0f, 0f), FIRST_SERIAL_NUMBER);
				positionX -= _intervel;
			}
		};
		System.Action<int> createSeparator = delegate(int _adjustment)
		{
			positionX += _adjustment;
			CreateSprite(new IRes.Math.Vector3((float)positionX, 0f, 0f), 38);
		};
		createDigits(0, 15);
		createSeparator(5);
		createDigits(11, 15);
		createSeparator(3);
		createDigits(11, 15);
	}

	public void main()
	{
		foreach(var timer in m_timers)
		{
			timer.main(null);
		}
	}

	public void draw()
	{
		foreach(var timer in m_timers)
		{
			timer.draw();
		}
	}
}
