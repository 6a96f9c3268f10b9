using System;
using DIN18599DataModel;
using DIN18599DataModel.EnEV;

using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.DIN18599IO;
using BeldeRen;


namespace GalriMex
{
    /// <summary>
    /// Schnittstellendeklaration des Kern-Projekts zur Berechnung eines Gebäudes 
    /// nach DIN V 18599:2007-12, Beiblatt 1:2008-03 als Wärmebrückemeßverfahren und 
    /// nach EnEV2009:2007-09.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IGalriMex : IBeldeRenBase
    {
        /// <summary>
        /// Hauptmethode: Berechnung das Gebäudes nach DIN V 18599 und EnEV2009.
        /// </summary>
        /// <param name="pOriginalBuilding">
        /// Objekt für das originalen Gebäudes.
        /// </param>
        /// <returns>
        /// Ein Objekt für das neue Gebäude mit den berechneten Zonen.
        /// </returns>
        /// <remarks>
        /// Originalbauteile in pOriginalBuilding -> verbinden mit Raumformen -> 
        /// für jede Raumform ein neues Bauteil anhängen.
        /// </remarks>
        DIN18599Building CalculateForGEG20(DIN18599Building pOriginalBuilding);

        /// <summary>
        /// Nebenmethode: Berechnung das Gebäudes nach DIN V 18599 und EnEV2009 inklusive Nutzung erneuerbarer Energien.
        /// </summary>
        /// <param name="pOriginalBuilding">
        /// Objekt für das originalen Gebäudes.
        /// </param>
        /// <returns>
        /// Ein Objekt für das neue Gebäude mit den berechneten Zonen.
        /// </returns>
        /// <remarks>
        /// Originalbauteile in pOriginalBuilding -> verbinden mit Raumformen -> 
        /// für jede Raumform ein neues Bauteil anhängen.
        /// </remarks>
        DIN18599Building CalculateForGEG20AndUseOfRenewables(DIN18599Building pOriginalBuilding);

        /// <summary>
        /// Nebenmethode: Berechnung das Gebäudes nach DIN V 18599 und EnEV2009 als Neubauersatzgebäude.
        /// </summary>
        /// <param name="pOriginalBuilding">
        /// Objekt für das originalen Gebäudes.
        /// </param>
        /// <returns>
        /// Ein Objekt für das neue Gebäude mit den berechneten Zonen.
        /// </returns>
        /// <remarks>
        /// Originalbauteile in pOriginalBuilding -> verbinden mit Raumformen -> 
        /// für jede Raumform ein neues Bauteil anhängen.
        /// </remarks>
        DIN18599Building CalculateForBEG21(DIN18599Building pOriginalBuilding);

        /// <summary>
        /// Diese Methode verteilt explizierte Konstruktionselemente eines Gebäudes auf die Zonen des Gebäudes.
        /// Die Zuweisung geschieht aufgrund der ID aus den Flächen.
        /// </summary>
        /// <remarks>
        /// Sind keine expliziten Konstruktionselemente vorhanden, dann ist die Methode wirkungslos.
        /// </remarks>
        void DistributeConstructionElementsFromBuildingToZones(DIN18599Building pBuilding);

        /// <summary>
        /// Ermittelt und liefert die im EnEV2009-Modell definierten Maximalwerte für den mittleren U-Wert: 
        /// <list type="bullet">
        /// <item>Außenwände </item>
        /// <item>Flachgeschossdecke zu unbeheizten Räumen </item>
        /// <item>Flachdach </item>
        /// <item>Geschossdecke </item>
        /// <item>Fenster </item>
        /// <item>.. ein Fassaden-Mittelwert</item>
        /// </list>
        /// </summary>
        ResultsEnEV09MeanUandA GetMaxMeanU(bool pAbove19Degrees, bool pIsExistingBuilding, bool pWithOverrulingByKfW);

        /// <summary>
        /// Berechnet die Wärmedurchgangskoeffizienten für Gebäudeerweiterungen.
        /// </summary>
        /// <param name="pBuilding">
        /// Objekt für das Gebäude, dessen Wärmedurchgangskoeffizienten berechnet wird.
        /// </param>
        /// <returns>
        /// "true" wenn erfolgreich ausgeführt, ansonsten "false".
        /// </returns>
        bool CalculateHeatTransferCoefficientForExtensionOfBuilding(DIN18599Building pBuilding,
            bool pWithOverrulingByKfW);

        /// <summary>
        /// Liefert die EventHandling-Instanz und stellt diese im Giltigkeitsbereich des Kern-Projekt gemeinsam.
        /// </summary>
        EventHandling GetEventHandling();

        /// <summary>
        /// Zur Implementierung einer eigenen EventHandling-Klasse neben der Default-EventHandling-Klasse.
        /// </summary>
        /// <param name="pEventHandling">Eine IDIN18599EventHandling-Schnittstelle zu einer neuen EventHandling-Implementierung.</param>
        void ReplaceEventHandler(IDIN18599EventHandling pEventHandling);

        /// <summary>
        /// Liefert die MethodParameters-Instanz und stellt diese im Giltigkeitsbereich des Kern-Projekt gemeinsam.
        /// </summary>
        MethodParameters GetMethodParameters();
        
        /// <summary>
        /// Liefert die IO-Instanz und stellt diese im Giltigkeitsbereich des Kern-Projekt gemeinsam.
        /// </summary>
        IO GetIO();

        /// <summary>
        /// Entlädt die statischen Blechklassen des Kern-Projekts innerhalb der App-Domain.
        /// Diese Methode wird verwendet, um in einer App-Domain die aktuell geladenen Template und ClassLib Kern-Projekte zu entlasen. 
        /// Dieser Vorgang ist notwendig um Neuberechnung bei bereits in der aktuellen App-Domain geladenen Kern-Projekte-Instanzen korrekt zu ermöglichen.
        /// Typischer Anwendungsfall: Anwendung hat eine vormals gewählte Blech-Instanz auszutauschen - Nach dem Austausch wird dann aber in der selben 
        /// App-Domain erneut berechnet. Wird AppDomainManager.PrepareDomain(nameof(AppDomainManager.eAppDomain.SOLRETEC13790_2016)) verwendet, so kann 
        /// sowohl auf statische als auch auf dynamische Blechklassen zurückgegriffen werden.
        /// HINWEIS: Diese Methode muß regelmäßig, eingebettet in logische Programmabläufe, ausgeführt werden, wenn Blech-Konversationen gestartet werden.
        /// Ansonsten wird die Umgebung (AppDomain) bei genügend großen Blech-Konversationen letztendlich zum Absturz gebracht.
        /// </summary>
        void ExitEngine();

        /// <summary>
        /// Stellt die Version des Kern-Projekts fest anhand der Attribute der mit dem Kern-Projekt verknüpften Datei.
        /// </summary>
        string GetKernelVersion();

        /// <summary>
        /// Members of a COM-visible interface take their vtable slots in declaration order. Moving,
        /// inserting or removing a member here shifts the slots of everything after it and breaks
        /// COM clients built against the earlier layout, so new members belong at the end.
        /// </summary>
        AdditionalInterfaces GetAdditionalInterfaces();

        /// <summary>
        /// The return type is plain object, so the contract fixes no concrete type. Callers must
        /// cast or query for the interface they expect, and a wrong guess fails only at run time.
        /// </summary>
        object GetCalculatorsInterfaces();

        /// <summary>
        /// The result is a 16-bit short rather than bool or an enum. Its meaning is not defined by
        /// this declaration, so callers must not treat it as a success flag without checking the
        /// implementation.
        /// </summary>
        short CalculateHeatTransferToGroundDIN13370(DIN18599Building pBuilding);

        /// <summary>
        /// This overload takes no identifier or name. Any ID or name the returned building carries
        /// comes from the implementation, not from the caller.
        /// </summary>
        DIN18599Building NewBuilding();
        /// <summary>
        /// COM has no method overloading. When the type library is exported, this second
        /// NewBuilding is exposed under a decorated name, so COM clients see two distinct methods.
        /// Reordering the overloads changes which one gets the plain name.
        /// </summary>
        DIN18599Building NewBuilding(string pID, string pName);

        /// <summary>
        /// This method is declared void and reports no result. Failures can only surface as
        /// exceptions, or through whatever event handling the engine has been given.
        /// </summary>
        void UpdateDataBaseAndReferences(DIN18599Building pBuilding);
    }

    /// <summary>
    /// Schnittstellendeklaration des Kern-Projekts zur Berechnung eines Gebäudes 
    /// nach DIN V 18599:2007-12, Beiblatt 1:2008-03 als Wärmebrückemeßverfahren und 
    /// nach EnEV2009:2007-09.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IIBP18599kernelGEG23 : IBeldeRenBase
    {
        /// <summary>
        /// Hauptmethode: Berechnung das Gebäudes nach DIN V 18599 und EnEV2009.
        /// </summary>
        /// <param name="pOriginalBuilding">
        /// Objekt für das originale Gebäude.
        /// </param>
        /// <returns>
        /// Ein Objekt für das neue Gebäude mit den berechneten Zonen.
        /// </returns>
        /// <remarks>
        /// Originalbauteile in pOriginalBuilding -> verbinden mit Raumformen -> 
        /// für jede Raumform ein neues Bauteil anhängen.
        /// </remarks>
        DIN18599Building CalculateForGEG23(DIN18599Building pOriginalBuilding);

        /// <summary>
        /// Nebenmethode: Berechnung das Gebäudes nach DIN V 18599 und EnEV2009 inklusive Nutzung erneuerbarer Energien.
        /// </summary>
        /// <param name="pOriginalBuilding">
        /// Objekt für das originale Gebäude.
        /// </param>
        /// <returns>
        /// Ein Objekt für das neue Gebäude mit den berechneten Zonen.
        /// </returns>
        /// <remarks>
        /// Originalbauteile in pOriginalBuilding -> verbinden mit Raumformen -> 
        /// für jede Raumform ein neues Bauteil anhängen.
        /// </remarks>
        DIN18599Building CalculateForGEG23AndUseOfRenewables(DIN18599Building pOriginalBuilding);

        /// <summary>
        /// Diese Methode verteilt explizierte Konstruktionselemente eines Gebäudes auf die Zonen des Gebäudes.
        /// Die Zuweisung geschieht aufgrund der ID aus den Flächen.
        /// </summary>
        /// <remarks>
        /// Sind keine expliziten Konstruktionselemente vorhanden, dann ist die Methode wirkungslos.
        /// </remarks>
        void DistributeConstructionElementsFromBuildingToZones(DIN18599Building pBuilding);

        /// <summary>
        /// Ermittelt und liefert die im EnEV2009-Modell definierten Maximalwerte für den mittleren U-Wert: 
        /// <list type="bullet">
        /// <item>Außenwände </item>
        /// <item>Flachgeschossdecke zu unbeheizten Räumen </item>
        /// <item>Flachdach </item>
        /// <item>Geschossdecke </item>
        /// <item>Fenster </item>
        /// <item>.. ein Fassaden-Mittelwert</item>
        /// </list>
        /// </summary>
        ResultsEnEV09MeanUandA GetMaxMeanU(bool pAbove19Degrees, bool pIsExistingBuilding, bool pWithOverrulingByKfW);

        /// <summary>
        /// Berechnet die Wärmedurchgangskoeffizienten für Gebäudeerweiterungen.
        /// </summary>
        /// <param name="pBuilding">
        /// Objekt für das Gebäude, dessen Wärmedurchgangskoeffizienten berechnet wird.
        /// </param>
        /// <returns>
        /// "true" wenn erfolgreich ausgeführt, ansonsten "false".
        /// </returns>
        bool CalculateHeatTransferCoefficientForExtensionOfBuilding(DIN18599Building pBuilding,
            bool pWithOverrulingByKfW);

        /// <summary>
        /// Liefert die EventHandling-Instanz und stellt diese im Giltigkeitsbereich des Kern-Projekt gemeinsam.
        /// </summary>
        EventHandling GetEventHandling();

        /// <summary>
        /// Zur Implementierung einer eigenen EventHandling-Klasse neben der Default-EventHandling-Klasse.
        /// </summary>
        /// <param name="pEventHandling">Eine IDIN18599EventHandling-Schnittstelle zu einer neuen EventHandling-Implementierung.</param>
        void ReplaceEventHandler(IDIN18599EventHandling pEventHandling);

        /// <summary>
        /// Liefert die MethodParameters-Instanz und stellt diese im Giltigkeitsbereich des Kern-Projekt gemeinsam.
        /// </summary>
        MethodParameters GetMethodParameters();

        /// <summary>
        /// Liefert die IO-Instanz und stellt diese im Giltigkeitsbereich des Kern-Projekt gemeinsam.
        /// </summary>
        IO GetIO();

        /// <summary>
        /// Entlädt die statischen Blechklassen des Kern-Projekts innerhalb der App-Domain.
        /// Diese Methode wird verwendet, um in einer App-Domain die aktuell geladenen Template und ClassLib Kern-Projekte zu entlasen. 
        /// Dieser Vorgang ist notwendig um Neuberechnung bei bereits in der aktuellen App-Domain geladenen Kern-Projekte-Instanzen korrekt zu ermöglichen.
        /// Typischer Anwendungsfall: Anwendung hat eine vormals gewählte Blech-Instanz auszutauschen - Nach dem Austausch wird dann aber in der selben 
        /// App-Domain erneut berechnet. Wird AppDomainManager.PrepareDomain(nameof(AppDomainManager.eAppDomain.SOLRETEC13790_2016)) verwendet, so kann 
        /// sowohl auf statische als auch auf dynamische Blechklassen zurückgegriffen werden.
        /// HINWEIS: Diese Methode muß regelmäßig, eingebettet in logische Programmabläufe, ausgeführt werden, wenn Blech-Konversationen gestartet werden.
        /// Ansonsten wird die Umgebung (AppDomain) bei genügend großen Blech-Konversationen letztendlich zum Absturz gebracht.
        /// </summary>
        void ExitEngine();

        /// <summary>
        /// Stellt die Version des Kern-Projekts fest anhand der Attribute der mit dem Kern-Projekt verknüpften Datei.
        /// </summary>
        string GetKernelVersion();

        /// <summary>
        /// This member list mirrors IGalriMex, but the two interfaces are separate COM types. A
        /// change to one is not carried into the other, and each keeps its own slot order, so
        /// members belong at the end here too.
        /// </summary>
        AdditionalInterfaces GetAdditionalInterfaces();

        /// <summary>
        /// As in IGalriMex, the object return leaves the concrete calculator type open to the
        /// implementation, and callers must cast.
        /// </summary>
        object GetCalculatorsInterfaces();

        /// <summary>
        /// Same signature as in IGalriMex. The 16-bit return value carries no documented meaning in
        /// this contract.
        /// </summary>
        short CalculateHeatTransferToGroundDIN13370(DIN18599Building pBuilding);

        /// <summary>
        /// Parameterless overload. Identity of the new building is left to the implementation.
        /// </summary>
        DIN18599Building NewBuilding();
        /// <summary>
        /// Exported to COM under a decorated name, because COM cannot overload. The declaration
        /// order of the two NewBuilding members decides which one keeps the undecorated name.
        /// </summary>
        DIN18599Building NewBuilding(string pID, string pName);
        /// <summary>
        /// Unlike in IGalriMex, this member follows the overloads with no blank line. Its slot is
        /// still last, and any new member added after it keeps existing slots unchanged.
        /// </summary>
        void UpdateDataBaseAndReferences(DIN18599Building pBuilding);
    }
}
