<?xml version="1.0" encoding="utf-8"?>
<!-- The default report stylesheet (setting DefaultXslt). It renders the ThreatModelDocument XML that
     TMDocumentHelper.SaveThreatModelAsHtml/SaveThreatModelAsMht hand to the transform as one HTML
     page. Links are stored as GUIDs and are shown by the name (or description) of the linked object.
     Pictures come from ImageFileName, or from Base64Image when there is no file name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>

  <xsl:key name="obj" match="*[Guid]" use="Guid"/>

  <xsl:template match="/">
    <xsl:for-each select="ThreatModelDocument/ThreatModel">
      <html>
        <head><title><xsl:value-of select="Name"/></title></head>
        <body>
          <h1><xsl:value-of select="Name"/></h1>
          <table border="1" cellpadding="3">
            <tr><th align="left">Product</th><td><xsl:value-of select="Product"/></td></tr>
            <tr><th align="left">Owner</th><td><xsl:value-of select="Owner/NameInDb"/></td></tr>
            <tr><th align="left">Version</th><td><xsl:value-of select="Version"/></td></tr>
            <tr><th align="left">Description</th><td><xsl:value-of select="Description"/></td></tr>
          </table>

          <xsl:if test="Threats/Threat[Inactive!='true']">
            <h2>Threats</h2>
            <xsl:for-each select="Threats/Threat[Inactive!='true']">
              <h3><xsl:value-of select="Name"/></h3>
              <table border="1" cellpadding="3">
                <tr><th align="left">Description</th><td><xsl:value-of select="Description"/></td></tr>
                <tr><th align="left">STRIDE</th><td>
                  <xsl:if test="Stride/Spoofing='true'">S</xsl:if>
                  <xsl:if test="Stride/Tampering='true'">T</xsl:if>
                  <xsl:if test="Stride/Repudiation='true'">R</xsl:if>
                  <xsl:if test="Stride/InformationDisclosure='true'">I</xsl:if>
                  <xsl:if test="Stride/DenialOfService='true'">D</xsl:if>
                  <xsl:if test="Stride/ElevationOfPrivilege='true'">E</xsl:if>
                </td></tr>
                <tr><th align="left">DREAD</th><td>
                  <xsl:for-each select="Dread">
                    <xsl:value-of select="concat('Damage potential ', DamagePotential, ', Reproducibility ', Reproducibility,
                      ', Exploitability ', Exploitability, ', Affected users ', AffectedUsers,
                      ', Discoverability ', Discoverability, '; Rating ', Rating)"/>
                  </xsl:for-each>
                </td></tr>
                <tr><th align="left">Mitigated</th><td><xsl:value-of select="Mitigated"/></td></tr>
                <tr><th align="left">Mitigation</th><td><xsl:value-of select="MitigationExplanation"/></td></tr>
                <tr><th align="left">Entry points</th><td><xsl:call-template name="links"><xsl:with-param name="guids" select="EntryPointGuids/guid"/></xsl:call-template></td></tr>
                <tr><th align="left">Protected resources</th><td><xsl:call-template name="links"><xsl:with-param name="guids" select="ThreatTargetGuids/guid"/></xsl:call-template></td></tr>
                <tr><th align="left">Mitigating use scenarios</th><td><xsl:call-template name="links"><xsl:with-param name="guids" select="MitigatingUseScenarioGuids/guid"/></xsl:call-template></td></tr>
                <tr><th align="left">Mitigating external dependencies</th><td><xsl:call-template name="links"><xsl:with-param name="guids" select="MitigatingExternalDependencyGuids/guid"/></xsl:call-template></td></tr>
                <tr><th align="left">Mitigating external security notes</th><td><xsl:call-template name="links"><xsl:with-param name="guids" select="MitigatingExternalSecurityNoteGuids/guid"/></xsl:call-template></td></tr>
              </table>
              <xsl:for-each select="AssociatedThreatTree">
                <h4>Threat tree: <xsl:value-of select="Name"/></h4>
                <xsl:call-template name="picture"/>
              </xsl:for-each>
            </xsl:for-each>
          </xsl:if>

          <xsl:call-template name="named"><xsl:with-param name="title">Entry Points</xsl:with-param><xsl:with-param name="items" select="EntryPoints//EntryPoint[Inactive!='true']"/></xsl:call-template>
          <xsl:call-template name="named"><xsl:with-param name="title">Protected Resources</xsl:with-param><xsl:with-param name="items" select="ThreatTargets//ThreatTarget[Inactive!='true']"/></xsl:call-template>
          <xsl:call-template name="named"><xsl:with-param name="title">Trust Levels</xsl:with-param><xsl:with-param name="items" select="TrustLevels/TrustLevel[Inactive!='true']"/></xsl:call-template>
          <xsl:call-template name="notes"><xsl:with-param name="title">Use Scenarios</xsl:with-param><xsl:with-param name="items" select="UseScenarios/UseScenario[Inactive!='true']"/></xsl:call-template>
          <xsl:call-template name="notes"><xsl:with-param name="title">External Dependencies</xsl:with-param><xsl:with-param name="items" select="ExternalDependencies/ExternalDependency[Inactive!='true']"/></xsl:call-template>
          <xsl:call-template name="notes"><xsl:with-param name="title">External Security Notes</xsl:with-param><xsl:with-param name="items" select="ExternalSecurityNotes/ExternalSecurityNote[Inactive!='true']"/></xsl:call-template>
          <xsl:call-template name="notes"><xsl:with-param name="title">Internal Security Notes</xsl:with-param><xsl:with-param name="items" select="InternalSecurityNotes/InternalSecurityNote[Inactive!='true']"/></xsl:call-template>
          <xsl:call-template name="notes"><xsl:with-param name="title">Implementation Assumptions</xsl:with-param><xsl:with-param name="items" select="ImplementationAssumptions/ImplementationAssumption[Inactive!='true']"/></xsl:call-template>

          <xsl:if test="DFDs/DFD[Inactive!='true']">
            <h2>Data Flow Diagrams</h2>
            <xsl:for-each select="DFDs/DFD[Inactive!='true']">
              <h3><xsl:value-of select="Name"/></h3>
              <p><xsl:value-of select="Description"/></p>
              <xsl:call-template name="picture"/>
            </xsl:for-each>
          </xsl:if>
        </body>
      </html>
    </xsl:for-each>
  </xsl:template>

  <!-- The linked objects, by name, or by description for those that have no name. -->
  <xsl:template name="links">
    <xsl:param name="guids"/>
    <xsl:for-each select="key('obj', $guids)">
      <xsl:if test="position() &gt; 1">; </xsl:if>
      <xsl:choose>
        <xsl:when test="Name"><xsl:value-of select="Name"/></xsl:when>
        <xsl:otherwise><xsl:value-of select="Description"/></xsl:otherwise>
      </xsl:choose>
    </xsl:for-each>
  </xsl:template>

  <!-- Entry points, protected resources and trust levels: name, description and trust levels. -->
  <xsl:template name="named">
    <xsl:param name="title"/>
    <xsl:param name="items"/>
    <xsl:if test="$items">
      <h2><xsl:value-of select="$title"/></h2>
      <table border="1" cellpadding="3">
        <tr><th>Name</th><th>Description</th><xsl:if test="$items/TrustLevelGuids"><th>Trust levels</th></xsl:if></tr>
        <xsl:for-each select="$items">
          <tr>
            <td><xsl:value-of select="Name"/></td>
            <td><xsl:value-of select="Description"/></td>
            <xsl:if test="TrustLevelGuids"><td><xsl:call-template name="links"><xsl:with-param name="guids" select="TrustLevelGuids/guid"/></xsl:call-template></td></xsl:if>
          </tr>
        </xsl:for-each>
      </table>
    </xsl:if>
  </xsl:template>

  <!-- Lists whose items have a description only. -->
  <xsl:template name="notes">
    <xsl:param name="title"/>
    <xsl:param name="items"/>
    <xsl:if test="$items">
      <h2><xsl:value-of select="$title"/></h2>
      <ul>
        <xsl:for-each select="$items">
          <li><xsl:value-of select="Description"/></li>
        </xsl:for-each>
      </ul>
    </xsl:if>
  </xsl:template>

  <!-- The picture of a DFD or threat tree, scaled when the program set ScaleToImageSize. -->
  <xsl:template name="picture">
    <xsl:variable name="src">
      <xsl:choose>
        <xsl:when test="ImageFileName != ''"><xsl:value-of select="ImageFileName"/></xsl:when>
        <xsl:when test="Base64Image != ''"><xsl:value-of select="concat('data:image;base64,', translate(Base64Image, '&#13;&#10; ', ''))"/></xsl:when>
      </xsl:choose>
    </xsl:variable>
    <xsl:if test="$src != ''">
      <img src="{$src}" alt="{Name}">
        <xsl:if test="ScaleToImageSize/Width &gt; 0">
          <xsl:attribute name="width"><xsl:value-of select="ScaleToImageSize/Width"/></xsl:attribute>
          <xsl:attribute name="height"><xsl:value-of select="ScaleToImageSize/Height"/></xsl:attribute>
        </xsl:if>
      </img>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
