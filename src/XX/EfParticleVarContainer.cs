namespace XX
{
	/// <summary>
	/// The variables a particle is started with (PtcST), read by its init function.
	/// </summary>
	public class EfParticleVarContainer
	{
		public float[] Av;
		public EfParticleVarContainer(float[] _Av)
		{
			this.Av = ((_Av != null) ? _Av : new float[0]);
		}
		public int Length
		{
			get
			{
				return this.Av.Length;
			}
		}
		public float Get(int i, float def = 0f)
		{
			return (i < this.Av.Length) ? this.Av[i] : def;
		}
	}
}
