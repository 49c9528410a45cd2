/*
 * Keeps the game's progress in static fields: owned and equipped guns, per-gun property digits,
 * cash and the current wave (onda). saveGame and continueGame move that state to and from
 * PlayerPrefs. One instance survives scene loads. When level 1 opens, it collects six spawn points
 * and runs spawn for the current wave, which sets the kill target and starts enemy coroutines on
 * each point. Each minusTarget call counts one target down on the leftValue label; the first drop
 * to half starts spawn2, and at zero the wave advances and endWave is sent to the player drone.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gameManager : MonoBehaviour {

/// <summary>
/// One entry per gun, which Awake sets to 1 at indexes 0 and 8 and to 0 elsewhere. saveGame writes
/// each entry as a single character, so only values 0 to 9 survive a save and load.
/// </summary>
public static int[] acquiredGuns = new int[11];//inventario
/// <summary>
/// Six slots holding gun indexes. Awake puts -1 in every slot except slot 0, which gets gun 0.
/// </summary>
public static int[] equipedGuns = new int[6];
/// <summary>
/// Five property values per gun, saved one character each under p0, and under p1 to p7 for the next
/// arrays in declared order. Each value must stay within 0 to 9.
/// </summary>
public static int[] propsBC = new int[5];
public static int[] propsSMG = new int[5];
public static int[] propsShotgun = new int[5];
public static int[] propsSC = new int[5];
public static int[] propsRL = new int[5];
public static int[] propsLaser = new int[5];
public static int[] propsTL = new int[5];
public static int[] propsRbemp = new int[5];
/// <summary>
/// Three values saved under pb, with the same one-digit rule.
/// </summary>
public static int[] propsBonus = new int[3];
public static bool laserGood = true;
public static bool audioActive = true;
public static int cash;
public static int dbasicCannon;//dropPorcents
public static int dsmg;
public static int dshotgun;
public static int drocketLauncher;
public static int dsuperCannon;
public static int dlaser;
public static int dtriLaser;
public static int drbemp;
/// <summary>
/// Current wave index. spawn has branches for 0 to 29, spawn2 only for 0 to 9, and minusTarget
/// advances it when a wave ends.
/// </summary>
public static int onda;
/// <summary>
/// Spawn points that spawn and spawn2 reach by index. The first six are replaced each time level 1
/// loads.
/// </summary>
public insta[] instas;
public GameObject[] instasGO;
/// <summary>
/// Label showing the targets left. It is found only on a level 1 load, and minusTarget writes to
/// it.
/// </summary>
public static TextMesh leftVal;
/// <summary>
/// This instance, kept so that the static minusTarget can start spawn2 as a coroutine.
/// </summary>
public static gameManager gm;
/// <summary>
/// Guards the halfway respawn so that minusTarget starts spawn2 at most once until the flag is
/// cleared.
/// </summary>
public static bool halfDestroyed;
public static bool carregoume;
public static int equipedArmor;

/// <summary>
/// Targets still to destroy in the current wave; minusTarget lowers it by one per call.
/// </summary>
public static int targetQtd;
/// <summary>
/// Target count at the start of the wave; minusTarget compares against half of it.
/// </summary>
public static int initTarget;


/// <summary>
/// Reads back what saveGame wrote. PlayerPrefs returns an empty string for a missing key, so
/// calling this before any save throws on the first character access. Each stored string must hold
/// at least as many characters or parts as the loops read.
/// </summary>
public static void continueGame(){
string valor;
string valor2;
string[] equiGunmono=new string[6];
string valor3;

cash=PlayerPrefs.GetInt("cash");
onda=PlayerPrefs.GetInt("onda");

valor= PlayerPrefs.GetString("acqGuns");
acquiredGuns[1]=int.Parse(valor[1].ToString());
for(int i=0;i<11;i++){//0 para 10
// Each character is one digit. For example, "10000000100" marks guns 0 and 8 as acquired.
acquiredGuns[i]=int.Parse(valor[i].ToString());}//separando strings//atualiza as armas

valor2= PlayerPrefs.GetString("eqGuns");
// saveGame leaves a trailing '|', so Split yields seven parts with the last one empty, and only
// the first six are parsed. For example, "0|-1|-1|-1|-1|-1|" gives slot 0 gun 0 and the other
// slots -1.
equiGunmono=valor2.Split('|');//0|1|2 
for(int x=0;x<6;x++){//0 para 5
equipedGuns[x]=int.Parse(equiGunmono[x]);}//separando strings//atualiza as armas


equipedArmor=PlayerPrefs.GetInt("eqA");

// Keys p0 to p7 map to the gun arrays in declared order and pb to propsBonus. Each string is read
// one digit per entry.
valor3=PlayerPrefs.GetString("p0");//escpecificidades das armas
for(int a=0;a<5;a++){
	propsBC[a]=int.Parse(valor3[a].ToString());
}
valor3=PlayerPrefs.GetString("p1");
for(int a=0;a<5;a++){
	propsSMG[a]=int.Parse(valor3[a].ToString());
}
valor3=PlayerPrefs.GetString("p2");
for(int a=0;a<5;a++){
	propsShotgun[a]=int.Parse(valor3[a].ToString());
}
valor3=PlayerPrefs.GetString("p3");
for(int a=0;a<5;a++){
	propsSC[a]=int.Parse(valor3[a].ToString());
}
valor3=PlayerPrefs.GetString("p4");
for(int a=0;a<5;a++){
	propsRL[a]=int.Parse(valor3[a].ToString());
}
valor3=PlayerPrefs.GetString("p5");
for(int a=0;a<5;a++){
	propsLaser[a]=int.Parse(valor3[a].ToString());
}
valor3=PlayerPrefs.GetString("p6");
for(int a=0;a<5;a++){
	propsTL[a]=int.Parse(valor3[a].ToString());
}
valor3=PlayerPrefs.GetString("p7");
for(int a=0;a<5;a++){
	propsRbemp[a]=int.Parse(valor3[a].ToString());
}
valor3=PlayerPrefs.GetString("pb");
for(int a=0;a<3;a++){
	propsBonus[a]=int.Parse(valor3[a].ToString());
}

}

/// <summary>
/// Writes the static state as ints and digit strings under the same keys continueGame reads.
/// PlayerPrefs.Save is not called here, so Unity writes to disk on its own schedule.
/// </summary>
public static void saveGame(){
string valor3=string.Empty;
string valor2=string.Empty;
string valor=string.Empty;
PlayerPrefs.SetInt("cash", cash);
PlayerPrefs.SetInt("onda", onda);

// Stored as "True" or "False", the output of bool.ToString.
PlayerPrefs.SetString("laserGood", laserGood.ToString());

for(int i=0;i<11;i++){
// There is no separator, so a value of 10 or more would take two characters and shift every later
// gun on load.
valor=valor+acquiredGuns[i].ToString();}
PlayerPrefs.SetString("acqGuns",valor);//concatena para transformar em string  

for(int i=0;i<6;i++){
// Every value, including -1 for an empty slot, is followed by '|', because the loaded values can
// have more than one character.
valor2=valor2+equipedGuns[i].ToString()+"|";}
PlayerPrefs.SetString("eqGuns",valor2);

PlayerPrefs.SetInt("eqA",equipedArmor);

valor3=string.Empty;
for(int a=0;a<5;a++){//escpecificidades das armas p/save
	valor3=valor3+propsBC[a].ToString();
}
PlayerPrefs.SetString("p0",valor3);
valor3=string.Empty;
for(int a=0;a<5;a++){
	valor3=valor3+propsSMG[a].ToString();
}
PlayerPrefs.SetString("p1",valor3);
valor3=string.Empty;
for(int a=0;a<5;a++){
	valor3=valor3+propsShotgun[a].ToString();
}
PlayerPrefs.SetString("p2",valor3);
valor3=string.Empty;
for(int a=0;a<5;a++){
	valor3=valor3+propsSC[a].ToString();
}
PlayerPrefs.SetString("p3",valor3);
valor3=string.Empty;
for(int a=0;a<5;a++){
	valor3=valor3+propsRL[a].ToString();
}
PlayerPrefs.SetString("p4",valor3);
valor3=string.Empty;
for(int a=0;a<5;a++){
	valor3=valor3+propsLaser[a].ToString();
}
PlayerPrefs.SetString("p5",valor3);
valor3=string.Empty;
for(int a=0;a<5;a++){
	valor3=valor3+propsTL[a].ToString();
}
PlayerPrefs.SetString("p6",valor3);
valor3=string.Empty;
for(int a=0;a<5;a++){
	valor3=valor3+propsRbemp[a].ToString();
}
PlayerPrefs.SetString("p7",valor3);
valor3=string.Empty;
for(int a=0;a<3;a++){
	valor3=valor3+propsBonus[a].ToString();
}
PlayerPrefs.SetString("pb",valor3);


}

/// <summary>
/// Puts gun index arma into the slot. slot must be 0 to 5 or the array access throws. Nothing
/// checks acquiredGuns or saves.
/// </summary>
public static void equipar(int slot,int arma){
equipedGuns[slot]=arma;

}

// Use this for initialization
void Start () {
// Keeps this object alive across scene loads, so OnLevelWasLoaded reaches it whenever level 1
// opens.
DontDestroyOnLoad(gameObject);
}

/// <summary>
/// Only scene index 1 is handled; any other load does nothing here.
/// </summary>
void OnLevelWasLoaded(int lvl){
	if(lvl==1){
	leftVal=GameObject.Find("leftValue").GetComponent(typeof(TextMesh)) as TextMesh;
	// Tagged objects come back in no fixed order, so they are sorted by name: the waves that
	// search only the first five points for insta2 then always find it. At least six objects must
	// carry the tag, and instas must hold at least six entries.
	instasGO=GameObject.FindGameObjectsWithTag("Finish");
	System.Array.Sort(instasGO,(a,b)=>string.CompareOrdinal(a.name,b.name));
		for(int i=0;i<6;i++){
		instas[i]=instasGO[i].GetComponent(typeof (insta)) as insta;
		}
	// StartCoroutine runs spawn at once up to its first yield. Every branch sets initTarget before
	// yielding, so the next line already shows the new wave's count.
	StartCoroutine(spawn());
	leftVal.text=initTarget.ToString();
	halfDestroyed=false;
	
	}

}



/// <summary>
/// Sets targetQtd and initTarget for the current wave, then starts insta coroutines on the spawn
/// points. The yields between calls stagger them, so later points start seconds after earlier ones.
/// If onda is outside 0 to 29, no branch runs: nothing spawns and both counts keep their old
/// values.
/// </summary>
public IEnumerator spawn(){

int i;
if(onda==0){//creditos
	targetQtd=20;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(2,3));
	}
}else if(onda==1){//Viagem do guerreiro
	targetQtd=50;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(5,4));
	}
}else if(onda==2){//Evoluindo para o mal
	targetQtd=60;
	initTarget=targetQtd;
	for(i=0;i<6;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(5,3));
	}
}else if(onda==3){//Ciborgue
	targetQtd=60;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(4,2));
	instas[i].StartCoroutine(instas[i].addAIDrone2(2,4));
	}
}else if(onda==4){//Underground Destroyer
	targetQtd=100;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(6,2));
	instas[i].StartCoroutine(instas[i].addAIDrone2(4,4));
	}
}else if(onda==5){//Going Fast/Avoiding Death
	targetQtd=160;//2x a vida
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(10,2));//nao respeitou 1min entre ondas
	// Example: in wave 5, each point starts addAIDrone2 one second after its addAIDrone1, so the
	// fifth point begins about four seconds after the first.
	yield return new WaitForSeconds(1);
	instas[i].StartCoroutine(instas[i].addAIDrone2(6,3));
	}
}else if(onda==6){//Tecnologia apareceu do nada/cocoons from hell
	targetQtd=80;//80 tiro bom, 16	
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDroneSpider(8,2));
	}
}else if(onda==7){//Alternating Spiders and Bombs
	targetQtd=240;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone2(8,2));
	yield return new WaitForSeconds(1);
	instas[i].StartCoroutine(instas[i].addAIDroneSpider(8,2));
	yield return new WaitForSeconds(1);
	instas[i].StartCoroutine(instas[i].addAIDrone1(8,2));
	}
}else if(onda==8){//spiders
	targetQtd=200;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDroneSpider(20,2));
	}
}else if(onda==9){
	targetQtd=100;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDroneSpider2(10,4));
	}
}else if(onda==10){//desafio 2
	targetQtd=200;
	// From this wave on, the branch also sets halfDestroyed itself. spawn2 has no branch for these
	// waves.
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone2(10,4));//10
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIDroneSpider(10,3));//15-20
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIDrone1(10,3));
	instas[i].StartCoroutine(instas[i].addAIDroneSpider2(10,4));
	}
}else if(onda==11){
	targetQtd=100;//79
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDroneSpider2(20,3));
	}
}else if(onda==12){
	targetQtd=50;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIEsp(10,4));	
	}
}else if(onda==13){
	targetQtd=150;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDroneSpider(10,2));
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIDrone1(10,2));
	instas[i].StartCoroutine(instas[i].addAIEsp(10,4));//10espinhos b
	}
}else if(onda==14){
	targetQtd=110;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDroneSpider2(2,8));
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIEsp(10,8));
	yield return new WaitForSeconds(1);//10espinhos b
	instas[i].StartCoroutine(instas[i].addAIEsp2(10,15));//10espinhos bombs-lenta
	}
}else if(onda==15){
	targetQtd=50;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIPernas(10,6));
	//5x BC0
	}
}else if(onda==16){
	targetQtd=150;
	halfDestroyed=true;
	initTarget=targetQtd;//espinhos+1recuse+Perna quase 50/30
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIPernas(10,6));//10
	yield return new WaitForSeconds(1);
	instas[i].StartCoroutine(instas[i].addAIDrone2(6,3));//10
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIEsp2(8,15));//10espinhoBomba-lenta
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIDroneSpider(6,5));//10
	}
}else if(onda==17){
	targetQtd=100;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<5;i++){//							on não(pernaboss)
	instas[i].StartCoroutine(instas[i].addAIPernas(10,6));
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIPernas2(10,10));
	}
}else if(onda==18){
	targetQtd=275;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(20,2));//20/2
	yield return new WaitForSeconds(3);
	instas[i].StartCoroutine(instas[i].addAIDroneSpider2(20,2));//10/4
	yield return new WaitForSeconds(3);
	instas[i].StartCoroutine(instas[i].addAIEsp2(5,5));//5/6
	yield return new WaitForSeconds(3);
	instas[i].StartCoroutine(instas[i].addAIPernas(5,6));//5/6	
	yield return new WaitForSeconds(3);
	instas[i].StartCoroutine(instas[i].addAIPernas2(5,6));	
	}
}else if(onda==19){
	targetQtd=36;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<6;i++){
	instas[i].StartCoroutine(instas[i].addAIPernas2(5,10));
	// Tanks come only from points named insta1 to insta3. The 20-second wait sits inside that
	// check, so the loop pauses only after those three points, about 60 seconds in all.
	if((instas[i].gameObject.name=="insta1")||(instas[i].gameObject.name=="insta2")||(instas[i].gameObject.name=="insta3")){
	instas[i].StartCoroutine(instas[i].addAITank(2,40));
	yield return new WaitForSeconds(20);
	}
	}
}else if(onda==20){
	targetQtd=306;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<6;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(40,2));
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIEsp2(10,8));
	if((instas[i].gameObject.name=="insta1")||(instas[i].gameObject.name=="insta2")||(instas[i].gameObject.name=="insta3")){
	instas[i].StartCoroutine(instas[i].addAITank(2,40));
	yield return new WaitForSeconds(20);
	}//bomba bate na parede de novo
	}
}else if(onda==21){//tank 2
	targetQtd=95;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<6;i++){
	instas[i].StartCoroutine(instas[i].addAIPernas2(5,8));
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIEsp2(10,8));
	if(instas[i].gameObject.name=="insta2")instas[i].StartCoroutine(instas[i].addAITank(5,15));//bomba falhou
	}
}else if(onda==22){
	targetQtd=75;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<6;i++){
	instas[i].StartCoroutine(instas[i].addAIPernas2(10,6));
	if((instas[i].gameObject.name=="insta1")||(instas[i].gameObject.name=="insta2")||(instas[i].gameObject.name=="insta3")){
	instas[i].StartCoroutine(instas[i].addAITank(5,30));
	yield return new WaitForSeconds(15);
	}
	}
}else if(onda==23){
	targetQtd=267;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<6;i++){
	instas[i].StartCoroutine(instas[i].addAIDroneSpider2(15,4));
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIEsp2(8,4));
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIPernas(10,8));
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIPernas2(10,10));
	if((instas[i].gameObject.name=="insta1")||(instas[i].gameObject.name=="insta2")||(instas[i].gameObject.name=="insta3")){
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAITank(3,50));
	}
	}
}else if(onda==24){
	targetQtd=5;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	if(instas[i].gameObject.name=="insta2"){
	// Only the first insta2 found among the first five points gets the tank; break stops the
	// search there.
	instas[i].StartCoroutine(instas[i].addAITank2(5,10));
	break;
	}
	}
}else if(onda==25){
	targetQtd=15;//nao funcionou o alvo dourado
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	if(instas[i].gameObject.name=="insta2"){
	instas[i].StartCoroutine(instas[i].addAITank2(10,15));
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAITank(5,10));
	break;
	}
	}
}else if(onda==26){//tank2 dobrado 5 armas especiais
	targetQtd=30;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIPernas2(4,3));
	if(instas[i].gameObject.name=="insta2")instas[i].StartCoroutine(instas[i].addAITank2(10,8));
	}
}else if(onda==27){
	targetQtd=87;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<6;i++){
	instas[i].StartCoroutine(instas[i].addAIEsp2(8,6));
	yield return new WaitForSeconds(2);
	instas[i].StartCoroutine(instas[i].addAIPernas2(4,5));
	if((instas[i].gameObject.name=="insta1")||(instas[i].gameObject.name=="insta2")||(instas[i].gameObject.name=="insta3")){
	yield return new WaitForSeconds(10);
	instas[i].StartCoroutine(instas[i].addAITank(2,50));
	yield return new WaitForSeconds(20);
	instas[i].StartCoroutine(instas[i].addAITank2(3,30));
	}
	}
}else if(onda==28){
	targetQtd=78;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<6;i++){
	instas[i].StartCoroutine(instas[i].addAIEsp2(10,6));
	if((instas[i].gameObject.name=="insta1")||(instas[i].gameObject.name=="insta2")||(instas[i].gameObject.name=="insta3")){
	instas[i].StartCoroutine(instas[i].addAITank(4,20));
	yield return new WaitForSeconds(30);
	instas[i].StartCoroutine(instas[i].addAITank2(2,20));
	yield return new WaitForSeconds(30);
	}
	}
}else if(onda==29){
	targetQtd=792;
	halfDestroyed=true;
	initTarget=targetQtd;
	for(i=0;i<6;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone2(25,1));
	yield return new WaitForSeconds(1);
	instas[i].StartCoroutine(instas[i].addAIDrone1(25,1));
	}
	// Wave 29 runs four rounds separated by pauses of 20, 20 and 30 seconds. In each of the first
	// three rounds, every point waits one second between its two calls.
	yield return new WaitForSeconds(20);
	for(i=0;i<6;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone2(25,1));
	yield return new WaitForSeconds(1);
	instas[i].StartCoroutine(instas[i].addAIDroneSpider(20,1));
	}
	yield return new WaitForSeconds(20);
	for(i=0;i<6;i++){
	instas[i].StartCoroutine(instas[i].addAIPernas(25,1));
	yield return new WaitForSeconds(1);
	instas[i].StartCoroutine(instas[i].addAIDroneSpider2(10,2));
	}
	yield return new WaitForSeconds(30);
	for(i=0;i<6;i++){
	// The last round spawns only tanks, and only at points insta1 to insta3.
	if((instas[i].gameObject.name=="insta1")||(instas[i].gameObject.name=="insta2")||(instas[i].gameObject.name=="insta3")){			instas[i].StartCoroutine(instas[i].addAITank(4,20));
	}
	}
}
/*
Boss Perna: 70%life
Drone Spider 2: 90%
espinhos:2.5f-1f
bombas 2.5-1
*/
}

/// <summary>
/// Second round for waves 0 to 9, started by minusTarget at the halfway mark. It repeats spawn's
/// calls without touching the counts. Wave 5 drops the one-second wait, and waves 10 and up start
/// nothing.
/// </summary>
public IEnumerator spawn2(){
int i;

if(onda==0){//creditos
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(2,3));
	}
}else if(onda==1){//Viagem do guerreiro
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(5,4));
	}
}else if(onda==2){//Evoluindo para o mal
	for(i=0;i<6;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(5,3));
	}
}else if(onda==3){//Ciborgue
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(4,2));
	instas[i].StartCoroutine(instas[i].addAIDrone2(2,4));
	}
}else if(onda==4){//Underground Destroyer
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(6,2));
	instas[i].StartCoroutine(instas[i].addAIDrone2(4,4));
	}
}else if(onda==5){//Going Fast/Avoiding Death
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone1(10,2));
	instas[i].StartCoroutine(instas[i].addAIDrone2(6,3));
	}
}else if(onda==6){//Tecnologia apareceu do nada/cocoons from hell
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDroneSpider(8,2));
	}
}else if(onda==7){//Alternating Spiders and Bombs
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDrone2(8,2));
	yield return new WaitForSeconds(1);
	instas[i].StartCoroutine(instas[i].addAIDroneSpider(8,2));
	yield return new WaitForSeconds(1);
	instas[i].StartCoroutine(instas[i].addAIDrone1(8,2));
	}
}else if(onda==8){//spiders
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDroneSpider(20,2));
	}
}else if(onda==9){
	for(i=0;i<5;i++){
	instas[i].StartCoroutine(instas[i].addAIDroneSpider2(10,4));
	}

}
}

/// <summary>
/// Adds qtd to cash. A negative qtd subtracts, and nothing is stored until saveGame runs.
/// </summary>
public static void addCash(int qtd){
cash+=qtd;
}

/// <summary>
/// Needs leftVal from a level 1 load and gm from Awake. Example: with initTarget 25, integer
/// division gives 12, so the respawn starts when the thirteenth target falls. The two branches
/// exclude each other, so the call that starts spawn2 is not also checked for zero.
/// </summary>
public static void minusTarget(){
	targetQtd-=1;
	leftVal.text=targetQtd.ToString();
	if((halfDestroyed==false)&&(targetQtd<=initTarget/2)){
		halfDestroyed=true;
		gm.StartCoroutine(gm.spawn2());
	}else if(targetQtd<=0){
	// onda already names the next wave when endWave is sent.
	onda++;
	dronePlayer.droneObj.SendMessage("endWave");
	}
}

// Update is called once per frame
void Update () {
}

/// <summary>
/// Runs for every new gameManager. The fields are static, so each instance resets the inventory and
/// repoints gm. continueGame must run after Awake, or the loaded values are overwritten.
/// </summary>
void Awake(){
gm=gameObject.GetComponent(typeof(gameManager)) as gameManager;
for(int a=0;a<acquiredGuns.Length;a++){
	acquiredGuns[a]=0;
}
for(int f=0;f<equipedGuns.Length;f++){
	equipedGuns[f]=-1;
}
// Starting inventory: guns 0 and 8 owned, gun 0 in slot 0, and every other slot empty (-1).
acquiredGuns[0]=1;
acquiredGuns[8]=1;
equipedGuns[0]=0;
equipedArmor=0;
}
}
