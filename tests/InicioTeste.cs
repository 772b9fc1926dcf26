using Xunit;

public class InicioTeste : Jogo
{
    [Fact]
    public void TelaInicialMostraSlotVazioOpcoesESair()
    {
        string tela = Executar("wait");
        Assert.Contains("Copyright", tela);
        Assert.Contains("Novo Jogo", tela);
        Assert.Contains("Sair", tela);
    }
}
