using UnityEngine;

/// <summary>
/// Game phase: Cena until Camera1 ends its pan, Iniciando until the player first moves, Jogando
/// until his life reaches zero, then FimDeJogo.
/// </summary>
public class Estado : MonoBehaviour
{
    public EstadoDoJogo estadoDoJogo = EstadoDoJogo.Cena;
    private Jogador jogador;

    void Start()
    {
        jogador = FindObjectOfType<Jogador>();
    }

    void Update()
    {
        if (estadoDoJogo == EstadoDoJogo.Iniciando && jogador.Movendo())
        {
            MudarEstado(EstadoDoJogo.Jogando);
        }
        if (estadoDoJogo == EstadoDoJogo.Jogando && jogador.GetCurrentLife() == 0)
        {
            MudarEstado(EstadoDoJogo.FimDeJogo);
        }
    }

    public EstadoDoJogo ObterEstadoDoJogo()
    {
        return estadoDoJogo;
    }

    public void MudarEstado(EstadoDoJogo novoEstado)
    {
        estadoDoJogo = novoEstado;
    }
}
