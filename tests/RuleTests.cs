/*
 * Checks edge cases that the features rest on: the trap and a chasing or standing player, the
 * confused sound per search, the wall and range limits of the security camera, kits at full health
 * or released early, and wheels emptying on release. Through using static it reuses the
 * FeatureTests helpers, so it depends on the same scene names and step strings.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FeatureTests;

// The rules that the features rest on.
public class RuleTests
{
    [Fact]
    public void TrapLeavesAChasingGuardAloneAndWantsAMovingPlayer()
    {
        Iniciar("fase1", passo: "50,Vertical=1");
        Inimigo guarda = Achar<Inimigo>("Guarda 1");
        // Fifty steps stop just short of the 55 that set off the trap in the feature test. The
        // guard is set to chase before the last 5 steps, and the trap leaves it chasing instead of
        // sending it to investigate.
        guarda.MudarEstado(EstadoDoInimigo.Perseguindo);
        Program.Passo("5,Vertical=1");
        Assert.Equal(EstadoDoInimigo.Perseguindo, guarda.ObterEstadoAtual());
        Program.Passo("1");
        // The player then stands still. With the guard back on patrol, five idle steps at that
        // spot leave it patrolling.
        guarda.MudarEstado(EstadoDoInimigo.Patrulhando);
        Program.Passo("5");
        Assert.Equal(EstadoDoInimigo.Patrulhando, guarda.ObterEstadoAtual());
    }

    [Fact]
    public void ConfusedSoundPlaysOncePerSearch()
    {
        Iniciar("fase1", passo: "55,Vertical=1");
        Inimigo guarda = Achar<Inimigo>("Guarda 1");
        // The trap has sent Guarda 1 to search, and its sound is stopped by hand. Walking back
        // down must not start it again within the same search, and 310 steps later the cooldown
        // flag is clear.
        guarda.confused.Stop();
        Program.Passo("5,Vertical=-1");
        Assert.False(guarda.confused.isPlaying);
        Program.Passo("310");
        Assert.False(guarda.cooldown);
    }

    [Fact]
    public void WallAndRangeHideThePlayerFromTheSecurityCamera()
    {
        Iniciar("fase1");
        Transform jogador = Um<Jogador>().transform;
        // At z = 15 the Parede collider blocks the camera. With that collider disabled, z = 17.5
        // is still out of range, while z = 15 is seen and puts Guarda 1 into the chase.
        jogador.position = new Vector3(10f, 0f, 15f);
        Program.Passo("1");
        Assert.Equal(EstadoDoInimigo.Patrulhando, Achar<Inimigo>("Guarda 1").ObterEstadoAtual());
        Achar<BoxCollider>("Parede").enabled = false;
        jogador.position = new Vector3(10f, 0f, 17.5f);
        Program.Passo("1");
        Assert.Equal(EstadoDoInimigo.Patrulhando, Achar<Inimigo>("Guarda 1").ObterEstadoAtual());
        jogador.position = new Vector3(10f, 0f, 15f);
        Program.Passo("1");
        Assert.Equal(EstadoDoInimigo.Perseguindo, Achar<Inimigo>("Guarda 1").ObterEstadoAtual());
    }

    [Fact]
    public void KitIsNotSpentAtFullHealthNorAnEarlyReleaseKept()
    {
        Iniciar("fase1");
        Jogador jogador = Um<Jogador>();
        jogador.currentFirstAids = 1;
        // With five hearts, 130 held steps, more than the 122 that healed in the feature test,
        // leave the kit unspent.
        Program.Passo("130,UpButton");
        Assert.Equal(1, jogador.currentFirstAids);
        jogador.currentHearts = 4;
        Program.Passo("1");
        // At four hearts, two holds of 100 steps split by a released step add up to 200 but never
        // heal, because the wheel was half full after 60 and a release starts it over.
        Program.Passo("100,UpButton");
        Program.Passo("1");
        Program.Passo("100,UpButton");
        Assert.Equal(4, jogador.currentHearts);
    }

    [Fact]
    public void EarlyReleaseEmptiesTheResultsAndPauseWheels()
    {
        // Holding both buttons for 30 steps half fills each wheel, and one released step empties
        // both. A second hold of 40 steps, short of the 60 or 61 a full hold needs, changes no
        // scene even though 70 steps are held across the release.
        Iniciar("fase1", passo: "30,Retroceder,Pause Quit");
        Program.Passo("1");
        Assert.Equal(0f, Achar<Image>("Resultado Roda").fillAmount);
        Assert.Equal(0f, Achar<Image>("Pause Wheel").fillAmount);
        Program.Passo("40,Retroceder,Pause Quit");
        Program.Passo("70");
        Assert.Equal("fase1", Cena());
    }
}
