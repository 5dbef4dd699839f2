using Xunit;

public class JobsTests
{
	[Fact]
	public void Inicio_muestra_el_record_guardado()
	{
		Juego _j = new Juego();
		Assert.Contains("[BEST] SCORE: 0, LEVEL: 0", _j.Pantalla);
		Assert.Contains("[sound] intro_sound", _j.Salida);
	}
}
