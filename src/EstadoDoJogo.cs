/// <summary>
/// Game phases that Trilha reads from Estado to switch or silence music.
/// </summary>
public enum EstadoDoJogo
{
    Cena,
    Iniciando,
    Jogando,
    Pausado,
    FimDeJogo,
    Sucesso
}
