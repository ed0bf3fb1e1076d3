using UnityEngine;

public class Setup {

	/// <summary>
	/// All four proportions are clamped to the range 0 to 1, while es and eb are stored unchecked.
	/// </summary>
	public float w1, w2, h1, h2; 		// wymagane proporcje
	public int es; 						// efekt skalowania, 0 - ekran bedzie skladal sie barow swiat poza ekranem, 
										// 1 - ekran bedzie obcinal fragmenty swiata spoza jego obszaru
	public int eb; 						// efekt pozycjonowania, 0 - env zostanie wycentrowane, 1 - gorny-lewy rog enva zostanie dopasowany do okna
	public Setup(float w1, float w2, float h1, float h2, int es, int eb ){
		
		this.w1=w1;
		this.w2=w2;
		this.h1=h1;
		this.h2=h2;
		this.es=es;
		this.eb=eb; 
		
		if(w1<0){
			this.w1=0;
		}
		if(w1>1){
			this.w1=1;
		}
		if(w2<0){
			this.w2=0;
		}	
		if(w2>1){
			this.w2=1;
		}
		if(h1<0){
			this.h1=0;
		}
		if(h1>1){
			this.h1=1;
		}
		if(h2<0){
			this.h2=0;
		}	
		if(h2>1){
			this.h2=1;
		}	
	}	
}
