using UnityEngine;

public partial class Hud_Craft
{
	/// <summary>
	/// The chunk under world point p (gridPosition.y is its first AreaConstruction index, .x the
	/// second) and the (row, column) cell of p in it (chunkPosition.x is the row). A point off the
	/// map takes the nearest chunk and cell.
	/// </summary>
	public static void CheckChunkPosition(out Vector2 gridPosition, out Vector2 chunkPosition, Vector3 p)
	{
		int meio = GeradorMapa.MapScale / 2;
		float metade = GeradorMapa.UVScale / 2f;
		Vector3 centro = GeradorMapa.AreaConstruction[meio, meio].transform.position;
		// The first index grows along world +X and the second along world -Z, a chunk every
		// UVScale units.
		int a = Limite(meio + (int)System.Math.Floor((p.x - centro.x + metade) / GeradorMapa.UVScale), GeradorMapa.MapScale);
		int b = Limite(meio + (int)System.Math.Floor((centro.z - p.z + metade) / GeradorMapa.UVScale), GeradorMapa.MapScale);
		gridPosition = new Vector2(b, a);
		Vector3 chunk = GeradorMapa.AreaConstruction[a, b].transform.position;
		// Rows count toward -Z from the chunk's top edge, columns toward +X from its left edge.
		int linha = Limite((int)System.Math.Floor(chunk.z - p.z + metade), GeradorMapa.UVScale);
		int coluna = Limite((int)System.Math.Floor(p.x - chunk.x + metade), GeradorMapa.UVScale);
		chunkPosition = new Vector2(linha, coluna);
	}

	static int Limite(int valor, int tamanho)
	{
		return valor < 0 ? 0 : valor >= tamanho ? tamanho - 1 : valor;
	}
}
