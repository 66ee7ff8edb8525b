<?xml version="1.0" encoding="utf-8"?>
<!-- Flattens a clinical system document: every element is copied under its local name, with
     namespaces and attributes dropped and whitespace between elements stripped. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="no"/>
  <xsl:strip-space elements="*"/>
  <xsl:template match="*">
    <xsl:element name="{local-name()}">
      <xsl:apply-templates/>
    </xsl:element>
  </xsl:template>
</xsl:stylesheet>
