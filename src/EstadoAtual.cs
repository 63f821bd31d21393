/// <summary>
/// Player visibility that Jogador.ObterEstado returns; Visto when any enemy is chasing.
/// </summary>
public enum EstadoAtual
{
    Visto,
    Procurado,
    Escondido
}
