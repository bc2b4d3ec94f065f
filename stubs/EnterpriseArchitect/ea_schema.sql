-- Stands in for: the table schema of an Enterprise Architect DBMS repository on PostgreSQL, reduced to the tables and columns
-- the add-in's EA database adapter (016 MelteBex.UniqueMint.Adapter.ReadEaDB) reads and writes. EA's table and column names
-- (PostgreSQL folds them to lower case), integer keys and ea_guid columns.
CREATE TABLE t_package (
  Package_ID SERIAL PRIMARY KEY, Name VARCHAR(255), Parent_ID INTEGER DEFAULT 0, CreatedDate TIMESTAMP, ModifiedDate TIMESTAMP,
  Notes TEXT, ea_guid VARCHAR(40) UNIQUE, TPos INTEGER DEFAULT 0);
CREATE TABLE t_object (
  Object_ID SERIAL PRIMARY KEY, Object_Type VARCHAR(255), Name VARCHAR(255), Note TEXT, Package_ID INTEGER DEFAULT 0,
  ParentID INTEGER DEFAULT 0, Stereotype VARCHAR(255), Status VARCHAR(50), Version VARCHAR(50), Author VARCHAR(255),
  CreatedDate TIMESTAMP, ModifiedDate TIMESTAMP, NType INTEGER DEFAULT 0, TPos INTEGER DEFAULT 0, PDATA1 VARCHAR(255),
  RunState TEXT, ea_guid VARCHAR(40) UNIQUE);
CREATE TABLE t_attribute (
  ID SERIAL PRIMARY KEY, Object_ID INTEGER DEFAULT 0, Name VARCHAR(255), Type VARCHAR(255), Notes TEXT, Stereotype VARCHAR(50),
  Pos INTEGER DEFAULT 0, ea_guid VARCHAR(50) UNIQUE);
CREATE TABLE t_connector (
  Connector_ID SERIAL PRIMARY KEY, Name VARCHAR(255), Direction VARCHAR(50), Notes TEXT, Connector_Type VARCHAR(50),
  Stereotype VARCHAR(50), Start_Object_ID INTEGER, End_Object_ID INTEGER, ea_guid VARCHAR(40) UNIQUE);
CREATE TABLE t_diagram (
  Diagram_ID SERIAL PRIMARY KEY, Package_ID INTEGER DEFAULT 0, Diagram_Type VARCHAR(50), Name VARCHAR(255), Notes TEXT,
  Stereotype VARCHAR(50), CreatedDate TIMESTAMP, ModifiedDate TIMESTAMP, ea_guid VARCHAR(40) UNIQUE);
CREATE TABLE t_diagramobjects (
  Diagram_ID INTEGER, Object_ID INTEGER, RectTop INTEGER, RectLeft INTEGER, RectRight INTEGER, RectBottom INTEGER,
  Sequence INTEGER, Instance_ID SERIAL PRIMARY KEY);
CREATE TABLE t_diagramlinks (DiagramID INTEGER, ConnectorID INTEGER, Geometry TEXT, Style VARCHAR(255), Instance_ID SERIAL PRIMARY KEY);
CREATE TABLE t_objectproperties (
  PropertyID SERIAL PRIMARY KEY, Object_ID INTEGER, Property VARCHAR(255), Value VARCHAR(255), Notes TEXT, ea_guid VARCHAR(40));
CREATE TABLE t_connectortag (PropertyID SERIAL PRIMARY KEY, ElementID INTEGER, Property VARCHAR(255), VALUE VARCHAR(255), NOTES TEXT, ea_guid VARCHAR(40));
CREATE TABLE t_attributetag (PropertyID SERIAL PRIMARY KEY, ElementID INTEGER, Property VARCHAR(255), VALUE VARCHAR(255), NOTES TEXT, ea_guid VARCHAR(40));
CREATE TABLE t_xref (XrefID VARCHAR(255) PRIMARY KEY, Name VARCHAR(255), Type VARCHAR(255), Client VARCHAR(255), Description TEXT);
