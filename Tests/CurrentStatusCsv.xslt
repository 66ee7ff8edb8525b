<?xml version="1.0" encoding="utf-8"?>
<!-- A CSV stylesheet for the tests: one line of patient id and status term per PatientStatus. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text"/>
  <xsl:template match="/">
    <xsl:for-each select="//PatientStatus">
      <xsl:value-of select="concat(PatientId, ',', CodeTerm)"/>
      <xsl:text>&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
