using UnityEngine;

public class guihorizon : MonoBehaviour {
	public GUISkin mainskin;
	public Texture2D bgImage;
	public Texture2D fgImage;
	public int pitch;
	public float tilt;
	public float eksiHeight = 25;
	public virtual void OnGUI ()
	{
		// Deger ayarlari
        GUI.skin = mainskin;
		// Angles of 180 or more are moved down by 360 so pitch stays continuous across 0; e.g. 350
		// gives -210 + 10 = -200.
		if(MoveAirplane.rotationx < 180) pitch = -210 - MoveAirplane.rotationx;
		else pitch = -210 - MoveAirplane.rotationx + 360;
		tilt = MoveAirplane.rotationz;
		// Grafigi dikdortgenin icerisine almak icin alt grup cizdir
        GUI.BeginGroup(new Rect((Screen.width/2)+225, Screen.height-eksiHeight, 128, 128));
		// Horizon ve arka plani ayri tutabilmek icin yeni grup ac, sadece horizonu etkiler
		GUI.BeginGroup(new Rect(22, 19, 84, 92));
		// Suanki Matrix'i kaydet
        Matrix4x4 m = GUI.matrix;
		// Rotasyonun hangi cm'ye gore donecegini belirle
        Vector2 pivot = new Vector2(42, 45);  
		// Rotasyonu cm in icine al
		GUIUtility.RotateAroundPivot(tilt, pivot);
		// Uzerindeki grafigi pitch kadar yukari cek. horizonun uzaklasiyor/yaklasiyor olmasini bu saglar
        Rect horizonRect = new Rect(0, pitch , 84, 512); 
		// Rotasyonda bize yardimci olmasi icin matrix e ekle.
        GUI.DrawTexture(horizonRect, fgImage,ScaleMode.ScaleAndCrop); 
		// fgImage matrixle calistigindan diger kisimlarin etkilenmemesi icin tekrar kaydedilen matrixi matrixe ekle
		GUI.matrix = m;
		// Horizon groupunu kapa
		GUI.EndGroup();
		// Arka plani ekstra group yapmana gerek yok, calistigi icin koyduk.
        GUI.Label(new Rect(0,0,128,128),bgImage);
		// 128x128 lik yeri kapa.
		GUI.EndGroup();
	}
}
